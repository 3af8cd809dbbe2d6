/*
 * Runs a product search and pages through its results. search counts the matches and stores the
 * last page index and the current page (0) in session. The previous and next handlers read both
 * values back, query one page at a time using the current search box and sort choices, and save
 * the new page number. The Enabled state of the paging links is changed only at the first and last
 * pages and otherwise carries over between postbacks.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceBusinessApi;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ui.error;

namespace MagicShopper
{
	/// <summary>
	/// Summary description for search.
	/// </summary>
	public class search1 : ErrorHandler
	{
    protected System.Web.UI.WebControls.ImageButton searchRequest_btn;
    protected System.Web.UI.WebControls.DropDownList sortOrder_ddl;
    protected System.Web.UI.WebControls.LinkButton next_lnk;
    protected System.Web.UI.WebControls.LinkButton prev_lnk;
    
    /// <summary>
    ///Number of columns to be displayed
    /// </summary>
    private int numberOfColumns;
    protected System.Web.UI.WebControls.DropDownList sortBy_ddl;
    protected System.Web.UI.WebControls.DataList searchList_dl;
    protected System.Web.UI.WebControls.Button reorder_btn;
    protected System.Web.UI.WebControls.LinkButton prevBtm_lnk;
    protected System.Web.UI.WebControls.LinkButton nextBtm_lnk;
    protected System.Web.UI.WebControls.TextBox search_txt;

    
    /// <summary>
    /// Set only on the first request from the "text" query value. Paging and re-sorting read
    /// search_txt instead.
    /// </summary>
    private string text; //The string that is searched
  


		/*
		 * Page load 
		 * 
		 * On the first request, searches for the text given in the query string
		 * */
    private void Page_Load(object sender, System.EventArgs e)
		{
      // Read again on every request and exposed through NumberOfColumns.
      numberOfColumns = SingletonFactory.ConfigReader.searchResultsColumns();

      if (!Page.IsPostBack)
      {
        // A first visit without a "text" value shows no results and no search is run.
        if(Request.QueryString.Get("text") != null) 
        {
        
          text = Request.QueryString.Get("text");
          search_txt.Text = text; 
          this.search(search_txt.Text);   
      
        }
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
      this.prev_lnk.Click += new System.EventHandler(this.prev_lnk_Click);
      this.reorder_btn.Click += new System.EventHandler(this.reorder_btn_Click);
      this.next_lnk.Click += new System.EventHandler(this.next_lnk_Click);
      this.prevBtm_lnk.Click += new System.EventHandler(this.prevBtm_lnk_Click);
      this.nextBtm_lnk.Click += new System.EventHandler(this.nextBtm_lnk_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
		#endregion
	
    private void prev_lnk_Click(object sender, System.EventArgs e)
    {
       
      // Both values are unboxed with (int), so they must have been stored by search earlier in
      // this session. A missing value would throw here.
      int pageCount = (int)utility.SessionManager.get(UIConstants.SEARCHTOTALPAGES);
      int pageNumber = (int)utility.SessionManager.get(UIConstants.SEARCHPAGENUMBER);

      //Adjust Page Number
      int newPageNumber = pageNumber - 1;

      //Fetch the list again 
      ServiceManager serviceManager = SingletonFactory.ServiceManager;
      // Each page is fetched again with the current text box and sort selections, not with values
      // saved when the search ran.
      SearchResultBuilder resultBuilder = serviceManager.productSearch(search_txt.Text , newPageNumber, SingletonFactory.ConfigReader.searchResultsPerPage(),sortBy_ddl.SelectedItem.Value,sortOrder_ddl.SelectedItem.Value);
      Product[] searchproducts = (Product[] )resultBuilder.searchedObject;

      searchList_dl.DataSource = searchproducts;
      searchList_dl.DataBind();

      utility.SessionManager.add(UIConstants.SEARCHPAGENUMBER, newPageNumber,true);

      //If the page number is 0, make the prev Button disable

      if (newPageNumber == 0)
      {
        // Leaving page 1 for page 0 disables both previous links, top and bottom.
        this.prev_lnk.Enabled = false;
        this.prevBtm_lnk.Enabled = false;
      }

      // SEARCHTOTALPAGES holds the last zero-based page index. Stepping back from it, for example
      // from 2 to 1 when it is 2, turns next back on.
      if (newPageNumber == pageCount - 1) //Last Page
      {
        this.next_lnk.Enabled = true;
        this.nextBtm_lnk.Enabled = true; 
      }

    }

    private void next_lnk_Click(object sender, System.EventArgs e)
    {
      int pageCount = (int)utility.SessionManager.get(UIConstants.SEARCHTOTALPAGES);
      int pageNumber = (int)utility.SessionManager.get(UIConstants.SEARCHPAGENUMBER);

      //Adjust Page Number
      int newPageNumber = pageNumber + 1;

      //Fetch the list again 
      ServiceManager serviceManager = SingletonFactory.ServiceManager;
      SearchResultBuilder resultBuilder = serviceManager.productSearch(search_txt.Text , newPageNumber, SingletonFactory.ConfigReader.searchResultsPerPage(),sortBy_ddl.SelectedItem.Value,sortOrder_ddl.SelectedItem.Value);
      Product[] searchproducts = (Product[] )resultBuilder.searchedObject;

      searchList_dl.DataSource = searchproducts;
      searchList_dl.DataBind();

      utility.SessionManager.add(UIConstants.SEARCHPAGENUMBER, newPageNumber,true);

      //If the page number is 1, make the prev Button enable
     
      if (newPageNumber == 1)
      {
        // Moving from page 0 to page 1 is the only step that needs previous re-enabled.
        this.prev_lnk.Enabled = true;
        this.prevBtm_lnk.Enabled = true;
      }

      // Reaching the stored last index, for example page 2 of pages 0–2, disables both next links.
      if (newPageNumber == pageCount)//Last Page
      {
        this.next_lnk.Enabled = false;
        this.nextBtm_lnk.Enabled = false; 
      }

    }

    /// <summary>
    /// Always restarts at page 0 and recomputes the page count, so it serves both the first search
    /// and a re-sort.
    /// </summary>
    private void search(string toSearch)
    {
      ServiceManager serviceManager = SingletonFactory.ServiceManager;
      int count = serviceManager.productSearchCount(toSearch);

      //Get the totalpages
      int resultsPerPage = SingletonFactory.ConfigReader.searchResultsPerPage();
      // The stored value is the last zero-based page index. For 10 per page, 20 matches give
      // 20/10−1 = 1 (pages 0–1), 25 give 2 (pages 0–2), and 0 give −1. A per-page setting of 0
      // would throw DivideByZeroException.
      int mod = count % resultsPerPage;
      int totalPages = ECommConstant.UNDEFINED_INT;
      if (mod == 0)
        totalPages = count / resultsPerPage - 1;
      else
        totalPages = count / resultsPerPage; 
      //Add totalpages
      utility.SessionManager.add(UIConstants.SEARCHTOTALPAGES, totalPages, true);


     SearchResultBuilder resultBuilder = serviceManager.productSearch(toSearch , 0, resultsPerPage,sortBy_ddl.SelectedItem.Value,sortOrder_ddl.SelectedItem.Value);
     Product[] searchproducts = (Product[] )resultBuilder.searchedObject;

     searchList_dl.DataSource = searchproducts ;
     searchList_dl.DataBind();

     utility.SessionManager.add(UIConstants.SEARCHPAGENUMBER, 0 ,true);

        // A last index of 0 or less means at most one page of results, so next stays off. For
        // example, 5 matches at 10 per page give 0.
        if (totalPages <= 0)
        {
          this.nextBtm_lnk.Enabled = false;
          this.next_lnk.Enabled = false;
        }
        else
        {
          this.nextBtm_lnk.Enabled = true;
          this.next_lnk.Enabled = true;
        }

        // The first page is always shown, so previous starts disabled.
        this.prevBtm_lnk.Enabled = false;
        this.prev_lnk.Enabled = false;

    }

    private void prevBtm_lnk_Click(object sender, System.EventArgs e)
    {
      // The bottom links reuse the top handlers, so both pairs move the same session page number.
      this.prev_lnk_Click(sender, e);
    }

    private void nextBtm_lnk_Click(object sender, System.EventArgs e)
    {
      this.next_lnk_Click(sender, e);  
    }

    private void reorder_btn_Click(object sender, System.EventArgs e)
    {
      // Re-sorting runs a full new search, which goes back to page 0 with the new sort.
      this.search(search_txt.Text);
    }

    /// <summary>
    /// Returns the column count read from configuration on each page load.
    /// </summary>
    public int NumberOfColumns
    {
      get { return this.numberOfColumns; }
      set { this.numberOfColumns = value; }
    }



	}//End of the class
}
