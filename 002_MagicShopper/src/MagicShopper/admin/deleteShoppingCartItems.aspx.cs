/*
 * Shows the items of one shopping cart, chosen by number, in a paged grid, and deletes the ticked
 * items through the service manager. Nothing is bound on load. A search validates the number,
 * stores it in view state and binds page 0. Paging, delete and refresh then all query the cart
 * under that view state key, so the grid keeps showing the searched cart across postbacks.
 * refreshControls reads checkedIds, filled by the click handler, to pull the page index back when
 * the last page was emptied.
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

public class shoppingCartItemDelete : com.dravirio.ui.error.AdminErrorHandler 
{
    protected System.Web.UI.WebControls.TextBox insertID_txt;
    protected System.Web.UI.WebControls.Button search_btn;
    protected System.Web.UI.WebControls.Button delete_btn;
    protected EeekSoft.Web.PopupWin popup;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
    protected System.Web.UI.WebControls.DataGrid grid;
    private string id;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
    private int[] checkedIds;

    private void Page_Load(object sender, System.EventArgs e)
    {
    grid.PageSize = ECommConstant.ROWSDELETEPAGE;    
        MagicShopper.utility.AdminContext.checkIfValidUser((int)AbstractPrimaryObject.ADMIN_INT,this.Response,this.Session,
                                                    "deleteShoppingCartItems");
        if (!this.Page.IsPostBack)
        {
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
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
    this.search_btn.Click += new System.EventHandler(this.search_btn_Click);
    this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.gridPageIndexChanged);
    this.delete_btn.Click += new System.EventHandler(this.delete_btn_Click); 
    this.Load += new System.EventHandler(this.Page_Load);
    }
#endregion	
    
    private void search_btn_Click(object sender, System.EventArgs e)
    {
        if (!this.verifyFields())
        return;
    
        id = insertID_txt.Text;
        // Keeping the number in view state lets later paging and delete postbacks query the same
        // cart. The index goes back to 0 because the new cart may have fewer pages than the old
        // index.
        this.ViewState.Add("ID_SHOPPINGRCARTITEM",id);
        grid.CurrentPageIndex = 0;
        this.bindData();
    }

    private void delete_btn_Click(object sender, System.EventArgs e)
    {    
    DataGridItemCollection grids = grid.Items;        
    ArrayList items = new ArrayList();
    CheckBox check;
    foreach (DataGridItem item in grids) {
       // As on the cart list page, the tick box is control 1 of the first cell and the item id is
       // the second cell's text, parsed with Convert.ToInt32.
       check = (CheckBox)((TableRow)item).Cells[0].Controls[1];
       if (check.Checked) 
           items.Add(Convert.ToInt32(((TableRow)item).Cells[1].Text));
    } 
    checkedIds = new int[items.Count];
    checkedIds = (int[])items.ToArray(typeof(int));
    
    // When no row is ticked, nothing is deleted, rebound or announced.
    if (checkedIds.Length > 0) {
        com.dravirio.ECommerceApi.ServiceManager sd = SingletonFactory.ServiceManager;
        sd.shoppingCartItemDelete(checkedIds);
        this.refreshControls();
        popupUtil.displayPopup(popup,"Deletion Performed");
        delete_btn.Attributes.Add("onclick","return confirmAction(\"Confirm Delete\");");
    }    
    }
    
    private void bindData()
    {   
    // Before any search the key is absent, and Convert.ToInt32 of null gives 0, so cart number 0
    // is queried.
    DataSet results = (DataSet)SingletonFactory.BusinessManager.shopCartItemsByShopCart(Convert.ToInt32(this.ViewState["ID_SHOPPINGRCARTITEM"]));
    grid.DataSource = results;
    grid.DataBind();
    }
    
    private void refreshControls()
    {
    DataSet results = (DataSet)SingletonFactory.BusinessManager.shopCartItemsByShopCart(Convert.ToInt32(this.ViewState["ID_SHOPPINGRCARTITEM"]));
    grid.DataSource = results; 
    // Same rule as on the cart list page: PageCount and Items are from before the rebind. With 10
    // rows per page on the last of 2 pages showing 3 rows, all 3 ticked, the index moves from 1
    // back to 0.
    if ( ((grid.CurrentPageIndex)==grid.PageCount-1) && (grid.Items.Count == checkedIds.Length) && (grid.CurrentPageIndex>0) )
    {
    grid.CurrentPageIndex = grid.CurrentPageIndex - 1; 
    }
    grid.DataBind();
    }
    
    private void gridPageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
    grid.CurrentPageIndex = e.NewPageIndex;
    this.bindData();
    } 

     
    private bool verifyFields()
    {
      UIValidation.IsPositiveInteger(dynaValidator,insertID_txt.Text,true,
                                     "Shopping cart number required.");  
      // The search goes ahead only if Page.IsValid is true once Page.Validate has run after the
      // positive-integer rule is given the cart number text.
      this.Page.Validate();
      if (this.Page.IsValid) return true;
      else return false;
    }
}
}
