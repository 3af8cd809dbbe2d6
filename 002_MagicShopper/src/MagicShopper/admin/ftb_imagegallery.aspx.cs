namespace MagicShopper.admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		This file is required for the freeTextbox.dll that talks
	///		about the imagegallery from FreeTextBox. This is included
	///		in the MagicShopper DotNet version 2.2 only. 
	///		Please DO not delete.
	///		This is nothing but a returnImageSrc page for FreeTextBox.
	/// </summary>
	public class ftb_imagegallery : System.Web.UI.Page
	{
		/// <summary>
		/// The code-behind does nothing. The FreeTextBox image gallery requests this page and its
		/// markup does the work.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Derives directly from Page rather than AdminErrorHandler like the other admin pages.
		/// </summary>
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
