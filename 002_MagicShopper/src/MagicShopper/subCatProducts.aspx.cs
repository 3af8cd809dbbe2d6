/*
 * Shows a paged, sortable list of products for the sub-category id passed in the query string. The
 * first request looks up the header name and stores the id in ViewState. It then computes the last
 * page index from the record count and the configured page size, and stores that index and the
 * current page (0) in session. It binds page 0 and disables the previous links. The previous and
 * next handlers read those session values, step the page by one, rebind, and toggle the links'
 * Enabled flags only at boundary pages, relying on ViewState to keep those flags between
 * postbacks. The reorder button recomputes everything from page 0 with the chosen sort, and each
 * bound row chooses between regular and sale pricing.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ui.error;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceBusinessApi;
using MagicShopper.utility;
using com.dravirio.ECommerceWebApi.Util;

namespace MagicShopper
{
	public class subCatProducts : ErrorHandler
	{
		protected System.Web.UI.WebControls.LinkButton prev_lnk;
		protected System.Web.UI.WebControls.DropDownList sortBy_ddl;
		protected System.Web.UI.WebControls.DropDownList sortOrder_ddl;
		protected System.Web.UI.WebControls.LinkButton next_lnk;
		protected System.Web.UI.WebControls.Button reorder_btn;
		protected System.Web.UI.WebControls.DataList searchList_dl;
		/// <summary>
		/// Column count read from configuration on every load and exposed through NumberOfColumns.
		/// </summary>
		private int numberOfColumns;
		protected System.Web.UI.WebControls.LinkButton prevBtm_lnk;
		protected System.Web.UI.WebControls.LinkButton nextBtm_lnk;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label subCatHeader_lbl;
        /// <summary>
        /// Holds the sub-category id read back from ViewState inside the paging handlers, where it
        /// is passed as the search key.
        /// </summary>
        private string search_txt;		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on postbacks too, and Load precedes control events, so the column count is set
			// before any click handler runs.
			numberOfColumns = SingletonFactory.ConfigReader.searchResultsColumns();
			if (!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				if (Request.QueryString.Get("subCatId") != null)
				{
					BusinessManager businessMgr = SingletonFactory.BusinessManager;
					string subCatID = Request.QueryString.Get("subCatId");
					// Int32.Parse throws FormatException on a non-numeric subCatId; the searches
					// below take the raw string unparsed.
					subCatHeader_lbl.Text = businessMgr.catSubCatName(Int32.Parse(subCatID));
					
					// Keeps the id in ViewState so the paging handlers can search again without
					// reading the query string.
					ViewState.Add(ECommConstant.CURRENTSEARCHTEXT, subCatID);
        
					ServiceManager serviceMgr = SingletonFactory.ServiceManager;
					int recordCount = serviceMgr.subCatProductSearchCount(subCatID);
					int recordsPerPage = SingletonFactory.ConfigReader.searchResultsPerPage();
					// totalPages is the zero-based index of the last page, not a count. With 25
					// records and 10 per page, r is 5 and totalPages is 2 (pages 0 to 2); with 20
					// records r is 0 and totalPages is 1; with 0 records it is -1. A
					// recordsPerPage of 0 makes the modulo throw DivideByZeroException.
					int r = recordCount % recordsPerPage;
            
					int totalPages = ECommConstant.UNDEFINED_INT;
					if (r ==0)
					{
						totalPages = (recordCount / recordsPerPage) - 1;
					}
					else
					{
						totalPages = recordCount / recordsPerPage;
					}

					SessionManager.add(UIConstants.SEARCHTOTALPAGES, totalPages, true);
					
					// Requests page 0 using the sort field and order currently selected in the
					// drop-downs.
					SearchResultBuilder searchResult = serviceMgr.subCatProductSearch(subCatID, 0,
						recordsPerPage, sortBy_ddl.SelectedItem.Value, sortOrder_ddl.SelectedItem.Value);
            
					// searchedObject must hold a Product array at runtime, otherwise the cast
					// throws InvalidCastException.
					Product[] searchedProds = (Product[]) searchResult.searchedObject;
            
					searchList_dl.DataSource = searchedProds;
						
					searchList_dl.DataBind();
						
					// Page numbering starts at 0 to match the zero-based page index passed to the
					// search.
					SessionManager.add(UIConstants.SEARCHPAGENUMBER, 0, true);
					
					prev_lnk.Enabled = false;
					prevBtm_lnk.Enabled = false;
					// Zero or less means one page or no results, so both next links are switched
					// off; otherwise they are left as they are.
					if (totalPages <= 0)
					{
						nextBtm_lnk.Enabled = false;
						next_lnk.Enabled = false;
					}
				}
			}
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
			this.prev_lnk.Click += new System.EventHandler(this.prev_lnk_Click);
			this.reorder_btn.Click += new System.EventHandler(this.reorder_btn_Click);
			this.next_lnk.Click += new System.EventHandler(this.next_lnk_Click);
			this.searchList_dl.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.searchList_dl_ItemDataBound);
			this.searchList_dl.SelectedIndexChanged += new System.EventHandler(this.searchList_dl_SelectedIndexChanged);
			this.prevBtm_lnk.Click += new System.EventHandler(this.prevBtm_lnk_Click);
			this.nextBtm_lnk.Click += new System.EventHandler(this.nextBtm_lnk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Steps back one page: it takes the id from ViewState and the page values from session,
		/// searches for the previous page with the current sort, rebinds, and stores the new page
		/// number. Page_Load or reorder must have stored the session values first, since unboxing a
		/// missing entry throws.
		/// </summary>
		private void prev_lnk_Click(object sender, System.EventArgs e)
		{
			search_txt = (string) ViewState[ECommConstant.CURRENTSEARCHTEXT];
			 
			// configuration contains the valued that dictate how to search
			int recordsPerPage = SingletonFactory.ConfigReader.searchResultsPerPage();
            
			// get total pages from Session object
			int totalPages = (int) SessionManager.get(UIConstants.SEARCHTOTALPAGES);

			// get current page number and decrement by one
			int pageNumber = (int) SessionManager.get(UIConstants.SEARCHPAGENUMBER);
            // Nothing here stops the page from going below 0; the handler relies on the previous
            // links being disabled on page 0.
            int newPageNumber = pageNumber - 1;

			// exceute search and bind results to datatable
			ServiceManager serviceMgr = SingletonFactory.ServiceManager;

			SearchResultBuilder searchResult = serviceMgr.subCatProductSearch(search_txt , newPageNumber,
				recordsPerPage, sortBy_ddl.SelectedItem.Value, sortOrder_ddl.SelectedItem.Value);
            
			Product[] searchedProds = (Product[]) searchResult.searchedObject;
            
			searchList_dl.DataSource = searchedProds;
						
			searchList_dl.DataBind();

			// Set Session variable.
			SessionManager.add(UIConstants.SEARCHPAGENUMBER, newPageNumber, true);

			// Chack if previous button should be turned off
			if (newPageNumber == 0)
			{
				// Reaching page 0 disables both previous links, and Enabled persists in ViewState
				// so later postbacks keep them off.
				prev_lnk.Enabled = false;
				prevBtm_lnk.Enabled = false;
			}

			// Check if next button should be turned on
			if (newPageNumber == (totalPages-1))
			{
				// Stepping back from the last index lands on totalPages - 1, so next is turned
				// back on; with totalPages 2, going from page 2 to page 1 re-enables it.
				next_lnk.Enabled = true;
				nextBtm_lnk.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors prev_lnk_Click, moving forward one page and relying on the next links being
		/// disabled at the last index.
		/// </summary>
		private void next_lnk_Click(object sender, System.EventArgs e)
		{
			search_txt = (string) ViewState[ECommConstant.CURRENTSEARCHTEXT];
			// configuration contains the valued that dictate how to search
			int recordsPerPage = SingletonFactory.ConfigReader.searchResultsPerPage();
            
			// get total pages from Session object
			int totalPages = (int) SessionManager.get(UIConstants.SEARCHTOTALPAGES);

			// get current page number and increment by one
			int pageNumber = (int) SessionManager.get(UIConstants.SEARCHPAGENUMBER);
            int newPageNumber = pageNumber + 1;

			// exceute search and bind results to datatable
			ServiceManager serviceMgr = SingletonFactory.ServiceManager;

			SearchResultBuilder searchResult = serviceMgr.subCatProductSearch(search_txt, newPageNumber,
				recordsPerPage, sortBy_ddl.SelectedItem.Value, sortOrder_ddl.SelectedItem.Value);
            
			Product[] searchedProds = (Product[]) searchResult.searchedObject;
            
			searchList_dl.DataSource = searchedProds;
						
			searchList_dl.DataBind();

			// Set Session variable.
			SessionManager.add(UIConstants.SEARCHPAGENUMBER, newPageNumber, true);

			// Check is previous button should be turned on
			if (newPageNumber == 1)
			{ 
				// Going from page 0 to page 1 is the only forward move that needs previous
				// re-enabled.
				prev_lnk.Enabled = true;
				prevBtm_lnk.Enabled = true;
			}

			// Chack if next button should be turned off
			if (newPageNumber == totalPages)
			{
				// Arriving at the last index, for example page 2 when totalPages is 2, disables
				// both next links.
				next_lnk.Enabled = false;
				nextBtm_lnk.Enabled = false;
			}
		}

		/// <summary>
		/// Restarts paging at page 0 with the newly selected sort and recomputes the last page
		/// index the same way Page_Load does, reading the id from the query string rather than
		/// ViewState.
		/// </summary>
		private void reorder_btn_Click(object sender, System.EventArgs e)
		{
			string subCatId = Request.QueryString.Get("subCatId");
			ServiceManager serviceMgr = SingletonFactory.ServiceManager;
			int recordCount = serviceMgr.subCatProductSearchCount(subCatId);
			int recordsPerPage = SingletonFactory.ConfigReader.searchResultsPerPage();
			int r = recordCount % recordsPerPage;
            
			int totalPages = ECommConstant.UNDEFINED_INT;
			if (r ==0)
			{
				totalPages = (recordCount / recordsPerPage) - 1;
			}
			else
			{
				totalPages = recordCount / recordsPerPage;
			}

			SessionManager.add(UIConstants.SEARCHTOTALPAGES, totalPages, true);
					
			SearchResultBuilder searchResult = serviceMgr.subCatProductSearch(subCatId, 0,
				recordsPerPage, sortBy_ddl.SelectedItem.Value, sortOrder_ddl.SelectedItem.Value);
            
			Product[] searchedProds = (Product[]) searchResult.searchedObject;
            
			searchList_dl.DataSource = searchedProds;
						
			searchList_dl.DataBind();
						
			SessionManager.add(UIConstants.SEARCHPAGENUMBER, 0, true);
					
			// Unlike Page_Load, next is set explicitly both ways because an earlier page may have
			// disabled it.
			if (totalPages <= 0)
			{
				nextBtm_lnk.Enabled = false;
				next_lnk.Enabled = false;
			}
			else
			{
				nextBtm_lnk.Enabled = true;
				next_lnk.Enabled = true;
			}
			// Page 0 never has a previous page.
			prevBtm_lnk.Enabled = false;
			prev_lnk.Enabled = false;
		}

		/// <summary>
		/// The bottom links delegate to the top handlers, so both link pairs share one paging path
		/// and stay in sync.
		/// </summary>
		private void prevBtm_lnk_Click(object sender, System.EventArgs e)
		{
			prev_lnk_Click(sender, e);
		}

		private void nextBtm_lnk_Click(object sender, System.EventArgs e)
		{
			next_lnk_Click(sender, e);
		}

		/// <summary>
		/// Formats each row's prices. The regular price always goes to price_lbl. During a sale
		/// window the sale label is shown and the regular price is restyled; otherwise the sale
		/// label gets the "hide" class.
		/// </summary>
		private void searchList_dl_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			Product product = (Product) e.Item.DataItem;
			Label salePrice = (Label) e.Item.FindControl("salePrice_lbl");
			Label price = (Label) e.Item.FindControl("price_lbl");
			
			price.Text = CultureInfoUtil.toCurrencyFormat(product.price);
			
			// decide whether to display salePrice or regPrice
			if (product.saleStart <= DateTime.Today && product.saleEnds > DateTime.Today)
			{
				// The window includes saleStart and excludes saleEnds, compared against
				// DateTime.Today. For dates at midnight, a sale starting today shows and a sale
				// ending today does not.
				salePrice.Text = CultureInfoUtil.toCurrencyFormat(product.salePrice);
				salePrice.CssClass = "productPrice";
				price.CssClass = "productSaleOldPrice";
			}
			else
			{
				salePrice.CssClass = "hide";
				price.CssClass =  "productPrice";
			}
		}

		private void searchList_dl_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Exposes the configured column count; Page_Load overwrites any earlier assigned value on
		/// each request.
		/// </summary>
		public int NumberOfColumns
		{
			get
			{
				return this.numberOfColumns;
			}
			set
			{
				this.numberOfColumns = value;
			}
		}
	}
}
