using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.ECommException;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Db;
using MagicShopper.utility;


namespace MagicShopper.admin
{
	/// <summary>
	/// Admin page whose only work is the user check and, on first load, session clean-up.
	/// </summary>
	public class aboutMagicShopper : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // The user check comes first and runs on every request, postbacks included.
            AdminContext.checkIfValidUser( AbstractPrimaryObject.ADMIN_INT, Response, Session,"aboutMagicShopper" );
            // Session garbage collection runs only on the first load of the page, never on its
            // postbacks.
            if (!this.Page.IsPostBack)
            {
                SessionManager.sessionGarbageCollect();
            }
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
