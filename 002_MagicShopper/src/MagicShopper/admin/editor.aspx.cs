namespace MagicShopper.admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.SessionState;

	using MagicShopper.utility;

	/// <summary>
	///    Web Form1.
	/// </summary>
	public class editor : com.dravirio.ui.error.AdminErrorHandler
	{
		///Controls
		protected string callerControl;
		protected Button apply_btn;
		protected FreeTextBoxControls.FreeTextBox editor_ctrl;

		/// <summary>
		///    Page Load.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			// The textBox query value is both the session key for the text and the name of the
			// opener form field written back on apply.
			callerControl = Request.QueryString["textBox"].ToString();
			if (!IsPostBack)
			{
				// Stored text is copied in only on the first request, so a postback keeps what the
				// user has typed.
				if(SessionManager.get(callerControl)!=null)
				{	
					editor_ctrl.Text =  (string) SessionManager.get(callerControl);
				}	
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		///		Raises the init event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Initialize the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.apply_btn.Click += new EventHandler(apply_btn_Click);
			this.Load += new EventHandler(Page_Load);
		}
		#endregion

		#region EVENTS
		/// <summary>
		/// Dynamically add Javascript to the page after closing of the current page.(popup)
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void apply_btn_Click(object sender, EventArgs e)
		{
			// The script sets the field named by callerControl in the opener's first form, then
			// closes this popup. The name is JavaScript-encoded because it comes from the query
			// string.
			string scriptStr = "<script>"
				+ "window.opener."
				+ "document.forms[0]['"
				+ HttpUtility.JavaScriptStringEncode(callerControl)
				+ "'].value ='";
			// The opener field gets only this fixed marker. The edited markup travels through the
			// session.
			scriptStr+= "DESCRIPTION INCLUDED";
			scriptStr+= "';self.close()"
				+ "</script>";

			// Stored under the same key that update() reads back.
			SessionManager.add(callerControl, editor_ctrl.Xhtml,true);
			RegisterClientScriptBlock("attachEditorText",scriptStr);
		}
		#endregion

		#region Utility
		/// <summary>
		/// Get the information stored in the session from
		/// the corresponding windows.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="controlName"></param>
		/// <returns></returns>
		public static string update(HttpSessionState session,string controlName)
		{
			// Null when nothing has been stored under controlName.
			string result = (string) SessionManager.get(controlName);
			return result;
		
		}
		#endregion
	}
}
