namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using com.dravirio.ui.error;
	using MagicShopper.utility;
	using com.dravirio.ECommerceApi.Basic;
	using MagicShopper.libraryUtil;
	
	using MagicShopper.objects;
	
	
	public class notice : ErrorHandler
	{
		protected System.Web.UI.WebControls.Label desc_txt;
		
		private string id;
		private Notice notices;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Session cleanup runs only on first load. The notice below is loaded on every
			// request, postbacks included.
			if (!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
			}
			// Without an id nothing is loaded and the label keeps its markup text. A non-numeric
			// id makes Convert.ToInt32 throw.
			if (Request.QueryString.Get("id") != null) 
			{
				id = Request.QueryString.Get("id");
				notices = SingletonFactory.ServiceManager.noticeLookup(Convert.ToInt32(id));
				
				// The description is processed by VariableProcessor before display rather than
				// shown as stored.
				desc_txt.Text = VariableProcessor.process(notices.noticeDesc);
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
