using System;
using System.Web;
using EeekSoft.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ui.error;
using MagicShopper.utility;
using log4net;
using log4net.Config;

namespace MagicShopper.admin{
	/// <summary>
	/// Logout page with no form controls.
	/// </summary>
	public class logout : AdminErrorHandler{
		
		/// <summary>
		/// Runs on every request, GET or postback, clears session data, logs the admin out and
		/// always ends at the login page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			SessionManager.sessionGarbageCollect();
			AdminContext.logoutAdmin(Session);
			Response.Redirect("login.aspx", false);


		}



		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
