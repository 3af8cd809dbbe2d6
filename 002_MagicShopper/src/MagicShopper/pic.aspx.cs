namespace MagicShopper
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using com.dravirio.ECommerceApi.Basic;

	/// <summary>
	///		Summary description for pic.
	/// </summary>
	public class pic : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal litImagePanel;
		private String _image;
		private void Page_Load(object sender, System.EventArgs e)
		{
			_image = Request.QueryString["img"];
			// A missing or empty img renders nothing.
			if ((_image != null) && (_image.Length > 0))
			{
				litImagePanel.Text = getImagePop(_image);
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

		private string getImagePop(String imagePath)
		{
			StringBuilder popImageStr;
			popImageStr = new StringBuilder();
			int image_height = 0;
			int image_width = 0;
			System.Drawing.Image _bitmapImage;
			// The path is resolved through Server.MapPath; FromFile throws if the file is missing
			// or is not an image.
			_bitmapImage = System.Drawing.Image.FromFile(Server.MapPath(imagePath));

			// 40 pixels of margin are added to each side. For example, an 800×600 image gives
			// resizeTo(840,640), width first.
			image_height = _bitmapImage.Height + 40;
			image_width = _bitmapImage.Width + 40;

			popImageStr.Append("<div align=\"center\">");
			// display the Image. //
			popImageStr.Append("<img src=\"" + HttpUtility.HtmlAttributeEncode(imagePath) + "\"");
			popImageStr.Append(" border=\"0\"></div>");

			// script to resize the window.
			popImageStr.Append("<script language=javascript> ");
			popImageStr.Append("<!-- " );
			popImageStr.Append("window.resizeTo(" + image_width + "," + image_height + "); ");
			popImageStr.Append("--> " );
			popImageStr.Append("</script>");
			return popImageStr.ToString();
		}

	}
}
