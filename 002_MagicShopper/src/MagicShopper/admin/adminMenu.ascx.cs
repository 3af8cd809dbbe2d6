using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using skmMenu;
using MagicShopper.utility;
using com.dravirio.ECommerceApi.Constants;

namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for adminMenu.
	/// </summary>
	public class adminMenu : System.Web.UI.UserControl
	{
	

		protected skmMenu.Menu adminMenuBar;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// The menu is bound only for a signed-in administrator; for anyone else it is left
			// unbound and shows no items.
			if (AdminContext.isAdminLoggedIn())
			{
				// The menu is bound from the path held in the constant rather than from objects
				// built in code.
				adminMenuBar.DataSource = ECommConstant.ADMIN_MENU_PATH;
				adminMenuBar.DataBind();

			}

			
			
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load handler is attached here before the base init runs, so Page_Load fires
			// during this control's load.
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
	}
}
