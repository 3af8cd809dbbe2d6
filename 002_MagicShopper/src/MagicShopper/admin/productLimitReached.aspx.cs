using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using com.dravirio.ECommerceApi.Basic;

namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for productLimitReached.
	/// </summary>
	public class productLimitReached : com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.TextBox message_lbl;
		protected System.Web.UI.WebControls.Button ok_btn;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the page raises Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Passing false lets the request finish normally instead of ending it with a thread abort.
		/// </summary>
		private void ok_btn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("begin.aspx",false);
		}
	}
}
