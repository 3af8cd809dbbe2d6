/*
 * Lists every shopping cart in a paged grid for an administrator and deletes the carts whose rows
 * are ticked. Access is checked on each request. The grid is bound from the business manager on
 * the first request and on paging; on other postbacks it is rebuilt from view state, so the click
 * handler can still read the tick boxes. After a delete, refreshControls rebinds and uses
 * checkedIds from the click handler to decide whether to step back a page.
 */
namespace MagicShopper.admin {
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceWebApi.Util;

public class shoppingCartDelete : com.dravirio.ui.error.AdminErrorHandler 
{
    protected EeekSoft.Web.PopupWin popup;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
    protected System.Web.UI.WebControls.DataGrid grid;
    protected System.Web.UI.WebControls.Button delete_btn;
    /// <summary>
    /// Ids ticked in the last delete, filled by delete_btn_Click and read by refreshControls to
    /// tell whether every row on the current page was removed.
    /// </summary>
    private int[] checkedIds;

    private void Page_Load(object sender, System.EventArgs e)
    {
    grid.PageSize = ECommConstant.ROWSDELETEPAGE;    
        // Put user code to initialize the page here
        MagicShopper.utility.AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT,this.Response,this.Session,
                                                    "deleteShoppingCart");
        if (!Page.IsPostBack)
        {
            MagicShopper.utility.SessionManager.sessionGarbageCollect();	     
            this.bindData();  
        }
        // Added on every load, so each rendering of the button carries the prompt; a false result
        // from confirmAction cancels the submit.
        delete_btn.Attributes.Add("onclick","return confirmAction(\"Confirm Delete\");");   
	}
    
    private void bindData()
    {
    DataSet result = (DataSet)SingletonFactory.BusinessManager.shoppingCartAllGet();
    grid.DataSource = result;
    grid.DataBind();
    }

    private void delete_btn_Click(object sender, System.EventArgs e)
    {
    DataGridItemCollection grids = grid.Items;        
    ArrayList items = new ArrayList();
    CheckBox check;
    foreach (DataGridItem item in grids) {
       // The tick box is the control at index 1 of the first cell, and the cart id is the text of
       // the second cell; Convert.ToInt32 throws if that text is not a number.
       check = (CheckBox)((TableRow)item).Cells[0].Controls[1];
       if (check.Checked) 
           items.Add(Convert.ToInt32(((TableRow)item).Cells[1].Text));
    } 
    checkedIds = new int[items.Count];
    checkedIds = (int[])items.ToArray(typeof(int));
       
        com.dravirio.ECommerceApi.ServiceManager sd = SingletonFactory.ServiceManager;
        sd.shopCartDelete(checkedIds);
        this.refreshControls();
        popupUtil.displayPopup(popup,"Deletion Performed");
    }

   private void refreshControls()
   {
        DataSet result = (DataSet)SingletonFactory.BusinessManager.shoppingCartAllGet();
        grid.DataSource = result;
        // PageCount and Items still describe the page shown before the delete, because DataBind
        // has not run yet. With 10 rows per page and 3 pages, on page index 2 showing 4 rows with
        // all 4 ticked, the data now fills only 2 pages, so the index drops to 1; page 0 is never
        // stepped back from.
        if ( ((grid.CurrentPageIndex)==grid.PageCount-1) && (grid.Items.Count == checkedIds.Length) && (grid.CurrentPageIndex>0) ) 
        {
        grid.CurrentPageIndex = grid.CurrentPageIndex - 1; 
        }
        grid.DataBind();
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
    this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.gridPageIndexChanged);
    this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click);
    this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
    
    private void gridPageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
    grid.CurrentPageIndex = e.NewPageIndex;
    this.bindData();
    } 
}
}
