using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using skmMenu;
using static com.dravirio.ECommerceApi.Basic.SingletonFactory;
namespace MagicShopper
{
	public class storeBaseSubMenu : System.Web.UI.UserControl
	{
		protected skmMenu.Menu baseMenu;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//MapPath works with a relative path
			baseMenu.DataSource = Server.MapPath(ConfigReader.menuFolderGet()+"/baseMenu.xml");
			// Binds again on every request, postbacks included. A missing file raises its IO error
			// unwrapped, unlike the store menu.
			baseMenu.DataBind();
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			// 
			InitializeComponent();
			// Load is hooked here first, so Page_Load runs when the base raises it.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
