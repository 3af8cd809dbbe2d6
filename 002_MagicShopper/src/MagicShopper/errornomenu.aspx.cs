namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using com.dravirio.ui.error;
	
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Constants;
	using MagicShopper.libraryUtil;
	using MagicShopper.utility;
	
	/// <summary>
	///		Summary description for errornomenu.
	/// </summary>
	public class errornomenu : ErrorHandler
	{
		protected System.Web.UI.WebControls.Label error_lbl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(Request.QueryString["message"] != null)
			{
				// The message comes from the query string, so it is HTML-encoded before it is put
				// on the page.
				error_lbl.Text = HttpUtility.HtmlEncode(Request.QueryString["message"].ToString());
			}
			else
			{
				error_lbl.Text = "An error occured, Please visit later.";
			}
			// Details are written only when an exception was stored in the session under
			// EXCEPTION. Without one, the page shows just the label text.
			if(SessionManager.get(ECommConstant.EXCEPTION) != null)
			{
				// Include the message as part of the page portion for admin to see
				StringBuilder trace = new StringBuilder();
				Exception exception = (Exception)SessionManager.get(ECommConstant.EXCEPTION);
				// Each block is wrapped in an HTML comment, so the details go into the page source
				// but not into the rendered view.
				trace.Append("<!-- ");
				trace.Append("LAST ERROR MESSAGE:[" + exception.Message+"]\n");
				trace.Append("Source: [" + exception.Source+"]\n");
				trace.Append("StackTrace :[" + exception.StackTrace+"]\n");
				trace.Append(" --> \n");
				
				Exception current;
				// Starts at the outer exception and stops before the innermost one. The
				// base-exception block below adds that innermost one.
				for(current = exception; current.InnerException != null; current= current.InnerException)
				{
					trace.Append("<!-- INNER EXCEPTION");
					trace.Append("LAST ERROR MESSAGE:[" + current.Message+"]\n");
					trace.Append("Source: [" + current.Source+"]\n");
					trace.Append("StackTrace :[" + current.StackTrace+"]\n");
					trace.Append(" --> \n");
				}
				if(exception != null)
				{
					exception = exception.GetBaseException();
					trace.Append("<!-- BASE EXCEPTION");
					trace.Append("LAST ERROR MESSAGE:[" + exception.Message+"]\n");
					trace.Append("Source: [" + exception.Source+"]\n");
					trace.Append("StackTrace :[" + exception.StackTrace+"]\n");
					trace.Append(" -->");
				}
				// The whole trace is passed through ErrorEncrypter.encode and written inside one
				// more HTML comment.
				string output = ErrorEncrypter.encode(trace.ToString());
				Response.Write("<!-- ERROR ["+output+"] -->");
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
