/*
 * Shows an admin error message and appends the details of the last stored exception to the
 * response in encoded form. The message comes from the query string, HTML-encoded, or from a fixed
 * text. The exception is read from the session under ECommConstant.ADMINEXCEPTION and walked
 * through its inner-exception chain.
 */
namespace MagicShopper.admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using com.dravirio.ECommerceApi.Constants;
	using MagicShopper.utility;
	using MagicShopper.libraryUtil;

	/// <summary>
	/// Summary description for error.
	/// </summary>
	public class error :com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.Label error_lbl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.QueryString["message"]!=null)
			{
				// The query value is HTML-encoded before it goes into the label, so its characters
				// display as text.
				error_lbl.Text=Server.HtmlEncode(Request.QueryString["message"].ToString());
			}
			else
			{
				error_lbl.Text="An error occured, Please start over from the navigation menu.Original Error:";
			}
	     	       
			if(SessionManager.get(ECommConstant.ADMINEXCEPTION)!=null)
			{
				StringBuilder    sbException = new StringBuilder();
				Exception exception = (Exception) SessionManager.get(ECommConstant.ADMINEXCEPTION);
				sbException.Append("<!-- ");
				sbException.Append("LAST ERROR MESSAGE:[" + exception.Message + "]\n");
				sbException.Append("Source: [" + exception.Source + "]\n");
				sbException.Append("StackTrace :[" + exception.StackTrace + "]\n");
				sbException.Append(" --> \n");
			               
				// Each inner exception gets its own comment-wrapped entry, from outermost to
				// innermost; the loop stops at the first exception whose InnerException is null.
				while(exception.InnerException!=null)
				{
					exception = exception.InnerException;
					sbException.Append("<!-- INNER EXCEPTION");
					sbException.Append("LAST ERROR MESSAGE:[" + exception.Message + "]\n");
					sbException.Append("Source: [" + exception.Source + "]\n");
					sbException.Append("StackTrace :[" + exception.StackTrace + "]\n");
					sbException.Append(" --> \n");
            				
				}
				
				// After the loop, exception holds the innermost link and is not null; its
				// GetBaseException result is appended as a final BASE EXCEPTION entry.
				if(exception!=null)
				{
					//get the last one that makes no sense
					exception = exception.GetBaseException();
					sbException.Append("<!-- BASE EXCEPTION");
					sbException.Append("LAST ERROR MESSAGE:[" + exception.Message + "]\n");
					sbException.Append("Source: [" + exception.Source + "]\n");
					sbException.Append("StackTrace :[" + exception.StackTrace + "]\n");
					sbException.Append(" -->");    				
				}
				
				string msgEncrypted = ErrorEncrypter.encode(sbException.ToString());
                 
				// The built text is encoded by ErrorEncrypter and written inside an HTML comment;
				// Response.Write during Load puts it ahead of the rendered page markup.
				Response.Write("<!-- ERROR [" + msgEncrypted + "] -->");    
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
