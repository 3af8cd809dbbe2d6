namespace MagicShopper.admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceBusinessApi;
	using com.dravirio.ui.error;
		
	/// <summary>
	/// Summary description for begin.
	/// </summary>
	public class begin : AdminErrorHandler
	{

		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				MagicShopper.utility.AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response, Session, "begin");
				MagicShopper.utility.SessionManager.sessionGarbageCollect();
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
