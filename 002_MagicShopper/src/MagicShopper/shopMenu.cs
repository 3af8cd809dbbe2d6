using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using skmMenu;

using MagicShopper.exceptions;
using static com.dravirio.ECommerceApi.Basic.SingletonFactory;
namespace MagicShopper
{
	public class shopMenu : System.Web.UI.UserControl
	{
		//User interface
		protected System.Web.UI.WebControls.TextBox search_txt;
		protected System.Web.UI.WebControls.LinkButton search_lnk;
		protected skmMenu.Menu storeMenu;

		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				//MapPath works with a relative path
				storeMenu.DataSource = Server.MapPath(ConfigReader.menuFolderGet()+"/storeMenu.xml");
				storeMenu.DataBind();
			}
			catch(System.IO.IOException exIO) //If the XML not found
			{
				// Only IO failures are wrapped. Other errors from binding pass through as they
				// are.
				throw new MenuInitialiazationException("IO Exception",exIO);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			// 
			InitializeComponent();
			// Handlers must be attached before the base raises its events, or Page_Load never
			// runs.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.search_lnk.Click += new System.EventHandler(this.search_lnk_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void search_lnk_Click(object sender, System.EventArgs e)
		{
			// Empty text does nothing, and the current page stays.
			if(search_txt.Text.Length>0)
			{
				// Passing false keeps the request running instead of aborting the thread.
				// UrlEncode keeps spaces or '&' in the text from breaking the query string.
				Response.Redirect("search.aspx?text="+Server.UrlEncode(search_txt.Text),false);
			}
		}
	}
}
