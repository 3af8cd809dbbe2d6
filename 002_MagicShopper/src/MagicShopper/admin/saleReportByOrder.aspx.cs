/*
 * Lets an admin list orders between two dates picked through a shared calendar, export the list to
 * a spreadsheet, and jump from a row to its order's edit page. The date buttons show date_cal and
 * raise ViewState flags, which the calendar's selection handler reads to fill the right text box.
 * Report and export both need both dates through verifyFields. A "select" command on a grid row
 * redirects to orderUpdate.aspx with that row's id.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceWebApi.Util;
using Maverick.Crazy.Web.Controls;
using MagicShopper.utility;
using com.dravirio.ui.error;
using ECommerceApi = com.dravirio.ECommerceApi;

namespace MagicShopper.admin
{
	/// <summary>
	/// Summary description for saleReportByOrder.
	/// </summary>
	public class saleReportByOrder : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox from_txt;
		protected System.Web.UI.WebControls.Button from_btn;
		protected System.Web.UI.WebControls.Calendar date_cal;
		protected System.Web.UI.WebControls.TextBox to_txt;
		protected System.Web.UI.WebControls.Button to_btn;
		protected System.Web.UI.WebControls.Button report_btn;
		protected System.Web.UI.WebControls.Button export_btn;
		protected System.Web.UI.WebControls.DataGrid salesGrid_dg;
	
		/// <summary>
		/// Only valid for this request; ViewState keeps the flag between postbacks.
		/// </summary>
		private bool to_focus;
		
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;

		private bool from_focus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request ahead of the button and grid handlers; session cleanup runs
			// only on the first load.
			AdminContext.checkIfValidUser(ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT, Response, Session, "saleReportByOrder");
			if(!this.Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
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
			this.from_btn.Click += new System.EventHandler(this.from_btn_Click);
			this.date_cal.SelectionChanged += new System.EventHandler(this.date_cal_SelectionChanged);
			this.to_btn.Click += new System.EventHandler(this.to_btn_Click);
			this.export_btn.Click += new System.EventHandler(this.export_btn_Click);
			this.report_btn.Click += new System.EventHandler(this.report_btn_Click);
			this.salesGrid_dg.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.salesGrid_dg_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void date_cal_SelectionChanged(object sender, System.EventArgs e)
		{
			// The start box takes priority when both flags are set, and its flag is cleared so a
			// later pick can reach the end box.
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
			// Hidden after each selection, so each date button must be pressed again to pick
			// another date.
			date_cal.Visible = false;
		}

		private void from_btn_Click(object sender, System.EventArgs e)
		{
			// Clears both dates and the grid source before showing the calendar, so a new start
			// date restarts the whole range.
			clearControls();
			date_cal.Visible = true;
			from_focus = true;
			ViewState.Add("FROM_FOCUS", from_focus);
		}

		private void to_btn_Click(object sender, System.EventArgs e)
		{
			date_cal.Visible = true;
			to_focus = true;
			ViewState.Add("TO_FOCUS", to_focus);
		}
		private void clearControls()
		{
			salesGrid_dg.DataSource = null;
			from_txt.Text = "";
			to_txt.Text = "";
		}

		private void report_btn_Click(object sender, System.EventArgs e)
		{
			if (!verifyFields())
				return;
			BusinessManager bm = ECommerceApi.Basic.SingletonFactory.BusinessManager;
			// The dates reach salesReportByOrder as the formatted text from the boxes.
			salesGrid_dg.DataSource = bm.salesReportByOrder(from_txt.Text, to_txt.Text);
			salesGrid_dg.DataBind();
		}

		private bool verifyFields()
		{			
			UIValidation.isRequired(dynaValidator, from_txt.Text, true, "Start date required.");
			UIValidation.isRequired(dynaValidator, to_txt.Text, true, "End date required.");
			Page.Validate();

			if(Page.IsValid)
				return true;

			return false;
		}

		private void export_btn_Click(object sender, System.EventArgs e)
		{
			// Empty dates stop the export; otherwise the grid is exported as currently filled,
			// without rebinding.
			if (!verifyFields())
				return;
			FileUtil.exportToXLS(this, salesGrid_dg, "salesByOrder");
		}

		private void salesGrid_dg_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The match on "select" is exact and case-sensitive.
			if(e.CommandName.ToString() == "select") 
			{
				// The second cell's text is used as the order id.
				string selectedItemText = ((TableRow)e.Item).Cells[1].Text;
				// Passing false leaves the response open instead of ending it at once, so ASP.NET
				// does not throw ThreadAbortException here.
				Response.Redirect("orderUpdate.aspx?id="+selectedItemText.ToString(), false);
			}
		}
	}
}
