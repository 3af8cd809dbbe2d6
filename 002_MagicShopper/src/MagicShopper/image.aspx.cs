namespace MagicShopper
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using com.dravirio.ui.error;
	
	/// <summary>
	/// Summary description for image.
	/// </summary>
	public class image : ErrorHandler
	{
		protected System.Web.UI.WebControls.Image img;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// The first query string value is used, whatever its key. An empty query string makes
			// index 0 throw.
			if(Request.QueryString[0] != null )
			{
				
				string imgName = Request.QueryString[0] ;
				img.ImageUrl = imgName;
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
