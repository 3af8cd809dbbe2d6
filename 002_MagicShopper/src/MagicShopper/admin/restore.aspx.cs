/*
 * Lists deleted records of one object type in a table of check boxes and links, and lets an admin
 * remove the checked ones for good. The type comes from the "type" query value, with "category"
 * when it is absent. Page_Load rebuilds the table on every request from
 * ServiceManager.findDeleted. The delete handler then reads the check boxes back and passes their
 * ids to BusinessManager.permanentDelete.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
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
	/// Summary description for restore.
	/// </summary>
	public class restore : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label find_lbl;
		protected System.Web.UI.WebControls.Label label_txt;
		protected System.Web.UI.WebControls.Label notFind_lbl;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.HtmlControls.HtmlGenericControl property_fs;
		protected System.Web.UI.WebControls.Table find_Tbl;
		protected System.Web.UI.WebControls.Button permDelete_btn;
		protected System.Web.UI.WebControls.Button restore_btn;

		/// <summary>
		/// Set by Page_Load on every request, so the click handlers of that request use the same
		/// type that built the table.
		/// </summary>
		private string objType;
		//-----------------------------------------------------------------------------
		private void Page_Load(object sender, System.EventArgs e)
		{		

			AdminContext.checkIfValidUser(ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT, Response, Session, "restore");
			SessionManager.sessionGarbageCollect();
			if(Request.QueryString.Get("type") != null) 
			{
				objType = Request.QueryString.Get("type");
				// The query value comes from the request, so it is HTML-encoded before being
				// shown; the default branch uses a fixed value.
				find_lbl.Text = "FIND " + HttpUtility.HtmlEncode(objType.ToString().ToUpper());
				checkObject(objType);
			}
			else
			{
				objType = "category";
				// Without a query value the label reads "RESTORE CATEGORY", where a supplied type
				// reads "FIND ..." instead.
				find_lbl.Text = "RESTORE " + objType.ToString().ToUpper();
				checkObject(objType);
			}
			// Rebuilt on postbacks too: Load runs before click events, so permDelete_btn_Click
			// finds the check boxes recreated here, with their checked states taken from the
			// posted form.
			updateItemTable(objType);

		}
		//-----------------------------------------------------------------------------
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
			this.permDelete_btn.Click += new System.EventHandler(this.permDelete_btn_Click);
			this.restore_btn.Click += new System.EventHandler(this.restore_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//-----------------------------------------------------------------------------
		private void checkObject(string objType)
		{
			// Both sides are lowercased, so the match ignores case: "ShoppingCartItem" becomes
			// "shoppingcartitem" and gets "Name or Number".
			if(objType.ToLower().Equals("product".ToLower()) 
				|| objType.ToLower().Equals("category".ToLower())
				|| objType.ToLower().Equals("subcategory".ToLower())
				|| objType.ToLower().Equals("shopper".ToLower())
				|| objType.ToLower().Equals("shoppingCartItem".ToLower()) )
			{
				label_txt.Text = "Name or Number";
			}
			else
			{
				label_txt.Text = "Number";
			}
		}

		private void permDelete_btn_Click(object sender, System.EventArgs e)
		{
			ArrayList checkedItemsArray = new ArrayList();

			for(int i=0; i<find_Tbl.Rows.Count; i++)
			{
				TableRow row = find_Tbl.Rows[i];
				// The first cell of each row holds a single check box whose Text is the record id.
				if(((CheckBox)row.Cells[0].Controls[0]).Checked)
				{
					String search = ((CheckBox)row.Cells[0].Controls[0]).Text;
					// The text was written from an int in updateItemTable, so it parses back to
					// the same id.
					checkedItemsArray.Add(int.Parse(search));
				}
			}

			int[] checkedItemsArrayInts = new int[checkedItemsArray.Count];
			checkedItemsArrayInts = (int[])checkedItemsArray.ToArray(typeof(int));

			// Only calls the business layer when at least one row was checked.
			if (checkedItemsArrayInts != null && checkedItemsArrayInts.Length > 0)
			{
				BusinessManager bm = ECommerceApi.Basic.SingletonFactory.BusinessManager;
				bm.permanentDelete(objType, checkedItemsArrayInts);
			}
		}
		private void restore_btn_Click(object sender, System.EventArgs e)
		{
		}
		private void updateItemTable(string objType)
		{		
			// Cleared first so repeated loads do not append duplicate rows.
			find_Tbl.Rows.Clear();

			ECommerceApi.ServiceManager svc = ECommerceApi.Basic.SingletonFactory.ServiceManager;
			FindResultBuilder frb = svc.findDeleted(objType);
			int[] checkedItemsArrayInts = frb.Ids;

			// With no ids only the label changes; the loop below then adds no rows.
			if (checkedItemsArrayInts.Length == 0)
			{
				this.notFind_lbl.Text = "Not Found";
				this.notFind_lbl.ForeColor = Color.Red;
			}

			ArrayList resultsDataArray = frb.Data;
			// The first entry of Data is read as an array of display names, indexed by the same
			// position as Ids.
			string[] columnNamesArray = (string[])resultsDataArray[0];
				
			for (int i =0; i< checkedItemsArrayInts.Length; i++ )
			{

				TableRow row = new TableRow();
				TableCell cell1 = new TableCell();
				TableCell cell2 = new TableCell();
				CheckBox c = new CheckBox();
				c.Text = checkedItemsArrayInts[i].ToString();
				c.Checked = false;
				HyperLink link = new HyperLink();
				link.Text = columnNamesArray[i];
				// The link carries the type and id, e.g. type "product" and id 7 give
				// findForward.aspx?type=product&id=7.
				link.NavigateUrl = "findForward.aspx?type=" + objType + "&id=" + checkedItemsArrayInts[i].ToString();

				cell1.Controls.Add(c);
				cell2.Controls.Add(link);
				cell2.Width = 100;
				cell1.Width = 30;
				row.Cells.Add(cell1);
				row.Cells.Add(cell2);

				// Even indexes get a white background: with three ids, rows 0 and 2 are white and
				// row 1 keeps the table's color.
				if (i%2 == 0)
				{
					row.BackColor = System.Drawing.Color.White;
				}

				find_Tbl.Rows.Add(row);
			}
			find_Tbl.GridLines = GridLines.Both;
			find_Tbl.Visible = true;
		}
	}
}
