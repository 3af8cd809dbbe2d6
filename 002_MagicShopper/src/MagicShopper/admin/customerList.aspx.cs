namespace MagicShopper.admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceBusinessApi;
	using com.dravirio.ECommerceWebApi.Util;

	using MagicShopper.utility;
	
	using Web.Generic.DataGridTools;
    using Maverick.Crazy.Web.Controls;
	/// <summary>
	/// Summary description for customerList.
	/// </summary>
	public class customerList : System.Web.UI.Page
	{
		
		
		#region private properties
		
		private com.dravirio.ECommerceBusinessApi.BusinessManager bm = SingletonFactory.BusinessManager;
		
		#endregion
	
		#region System Generated
	
		protected System.Web.UI.WebControls.Button export_btn;
		protected System.Web.UI.WebControls.DataGrid grid_dg;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		
		/// <summary>
		/// The admin check runs on every request, postbacks included, before any data is read.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response, Session, "customerList");
			// The grid is bound only on first load. On postback, such as the export click, it is
			// rebuilt from view state rather than queried again.
			if(!IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				report();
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
            this.export_btn.Click += new System.EventHandler(this.export_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
	
		#endregion
		
		#region private methods
		
		private void report()
		{
			System.Data.DataSet ds = bm.customerListReport();
			grid_dg.DataSource = ds;
			grid_dg.DataBind();
		} 
		
		#endregion

		/// <summary>
		/// Exports whatever rows the grid currently holds; no new report query is run here.
		/// </summary>
		private void export_btn_Click(object sender, System.EventArgs e)
		{	
			DataGridExcelExporter d = new DataGridExcelExporter(grid_dg);
			d.Export("customerList.xls");
		}	
	}
}
