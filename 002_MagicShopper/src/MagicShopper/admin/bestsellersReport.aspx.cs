/*
 * Lets an admin list bestsellers between two dates chosen through one shared calendar, and export
 * that list to an Excel file. The date buttons show date_cal and set a FROM_FOCUS or TO_FOCUS flag
 * in ViewState, and the calendar's selection handler fills the flagged text box and hides the
 * calendar. Report and export both go through verifyFields first. The report binds
 * BusinessManager.bestsellersReport into grid_dg, and export hands that grid to
 * DataGridExcelExporter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using Maverick.Crazy.Web.Controls;
using MagicShopper.utility;
using Web.Generic.DataGridTools;
using ECommerceApi = com.dravirio.ECommerceApi;

namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for bestsellersReport.
	/// </summary>
	public class bestsellersReport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox from_txt;
		protected System.Web.UI.WebControls.Button from_btn;
		protected System.Web.UI.WebControls.Calendar date_cal;
		protected System.Web.UI.WebControls.TextBox to_txt;
		protected System.Web.UI.WebControls.Button to_btn;
		protected System.Web.UI.WebControls.Button report_btn;
		protected System.Web.UI.WebControls.Button export_btn;

		/// <summary>
		/// Reset to false on each request; ViewState carries the real flag between postbacks.
		/// </summary>
		private bool from_focus;
		private bool to_focus;
		
		protected System.Web.UI.WebControls.DataGrid grid_dg;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request before any button handler; session cleanup happens only when
			// the page is first loaded, not on postback.
			AdminContext.checkIfValidUser(ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT, Response, Session, "bestsellersReport");
			if(!this.Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
			}
		}
		/// <summary>
		/// Initialized when the page object is built, which happens once per request, before
		/// Page_Load and every handler that uses it.
		/// </summary>
		BusinessManager bm = ECommerceApi.Basic.SingletonFactory.BusinessManager;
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
			this.from_btn.Click += new System.EventHandler(this.from_btn_Click);
			this.date_cal.SelectionChanged += new System.EventHandler(this.date_cal_SelectionChanged);
			this.to_btn.Click += new System.EventHandler(this.to_btn_Click);
			this.export_btn.Click += new System.EventHandler(this.export_btn_Click);
			this.report_btn.Click += new System.EventHandler(this.report_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void from_btn_Click(object sender, System.EventArgs e)
		{
			date_cal.Visible = true;
			from_focus = true;
			// The flag is stored in ViewState because the field itself is lost once this request
			// ends.
			ViewState.Add("FROM_FOCUS", from_focus);
		}

		private void to_btn_Click(object sender, System.EventArgs e)
		{
			date_cal.Visible = true;
			to_focus = true;
			ViewState.Add("TO_FOCUS", to_focus);
		}
		private void date_cal_SelectionChanged(object sender, System.EventArgs e)
		{
			// Start is checked before end, so with both flags set the first pick fills from_txt
			// and the next fills to_txt.
			if(ViewState["FROM_FOCUS"] != null && (bool)ViewState["FROM_FOCUS"])
			{
				from_txt.Text = DateUtil.dateFormatConvert(date_cal.SelectedDate, ECommerceApi.Basic.SingletonFactory.DateTimeConfig.Format);
				from_focus = false;
				ViewState.Add("FROM_FOCUS", from_focus);
			}		
			else if(ViewState["TO_FOCUS"] != null && (bool)ViewState["TO_FOCUS"])
			{
				to_txt.Text = DateUtil.dateFormatConvert(date_cal.SelectedDate, ECommerceApi.Basic.SingletonFactory.DateTimeConfig.Format);
				to_focus = false;
				ViewState.Add("TO_FOCUS", to_focus);			
			}
			date_cal.Visible = false;
		}
		private void report_btn_Click(object sender, System.EventArgs e)
		{		
			if (!verifyFields())
				return;	
			// Dates are sent as the formatted text shown in the boxes.
			DataSet reportDataSet = bm.bestsellersReport(from_txt.Text, to_txt.Text);
			grid_dg.DataSource = reportDataSet;
			grid_dg.DataBind();
		}
		private void export_btn_Click(object sender, System.EventArgs e)
		{
			if (!verifyFields())
				return;	
			// Exports grid_dg's current rows without rebinding them, under the file name passed to
			// Export.
			DataGridExcelExporter t = new DataGridExcelExporter(grid_dg);
			t.Export("bestsellerReport.xls");
		}
		private bool verifyFields()
		{			
			UIValidation.isRequired(dynaValidator, from_txt.Text, true, "Start date required.");
			UIValidation.isRequired(dynaValidator, to_txt.Text, true, "End date required.");
			// Besides the two required dates, passes grid_dg.SelectedIndex to the drop-down check,
			// so the page is valid only if that check passes too.
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, grid_dg.SelectedIndex, true, "Please select an item from the dropdown lists.");
			Page.Validate();
			if(Page.IsValid)
				return true;

			return false;
		}
	}
}
