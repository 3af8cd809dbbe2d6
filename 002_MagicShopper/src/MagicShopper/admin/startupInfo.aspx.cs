/*
 * Admin page that chooses what the shop shows as its home page: either a notice, or the Hotseller
 * choice, which is stored as the value 0. On first load it fills the candidate list from all
 * notices and shows the current choice. It also keeps the current record's id in view state.
 * Submitting creates a record for the selected value, deletes the old record by that id and
 * reloads the display.
 */
namespace MagicShopper.admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder; 
	using com.dravirio.ECommerceWebApi.Util;
    using com.dravirio.ui.error;   
    
    /// <summary>
    ///		Summary description for startupInfo.
    /// </summary>
	public class startupInfo : AdminErrorHandler
    {
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected System.Web.UI.WebControls.Button submit_btn;
        protected System.Web.UI.WebControls.DropDownList homePageCandidates_ddl;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
        protected System.Web.UI.WebControls.Label currentHomePage_lbl;
        protected EeekSoft.Web.PopupWin popup;

        /// <summary>
        /// Both managers are taken from SingletonFactory when the page object is created, which
        /// happens once per request.
        /// </summary>
        com.dravirio.ECommerceApi.ServiceManager sm = SingletonFactory.ServiceManager;
		com.dravirio.ECommerceBusinessApi.BusinessManager bm = SingletonFactory.BusinessManager;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            utility.AdminContext.checkIfValidUser( (int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "startupInfo" );
            if( !this.Page.IsPostBack )
            {
                utility.SessionManager.sessionGarbageCollect();

                getHomePageCandidates();
                loadCurrentStartupInfo();
            }
        }
        private void getHomePageCandidates()
        {
            DataSet dsSimple = bm.noticesAllGet();
            UIUtil.populate_ddl( this.homePageCandidates_ddl, dsSimple, "NOTICES_ALL_GET", 1, "Hotseller" );
            // When the first entry is selected, its value is forced to 0, which is the value
            // loadCurrentStartupInfo shows as Hotseller.
            if( homePageCandidates_ddl.SelectedIndex == 0 )
            {
                homePageCandidates_ddl.SelectedItem.Value = 0.ToString();
            } 
        }
        private void loadCurrentStartupInfo()
        {	
            DataSet ds = bm.startupInfoGet();
            // Column 1 of the first STARTUPINFO_CURRENT_GET row is read as the chosen value and
            // column 0 as the record id. An empty table makes Rows[0] throw.
            string nameStartupInfo = ds.Tables["STARTUPINFO_CURRENT_GET"].Rows[0][1].ToString();
            string idStartupInfo = ds.Tables["STARTUPINFO_CURRENT_GET"].Rows[0][0].ToString();
            // A value of 0 displays Hotseller. Any other value is looked up by name, and column 2
            // of that result becomes the label; non-numeric text makes Int32.Parse throw.
            if( Int32.Parse( nameStartupInfo ) == 0 )
            {
                this.currentHomePage_lbl.Text = "Hotseller";
            }
            else
            {	
                DataSet noticeDs = bm.startupInfoGetByName();
                this.currentHomePage_lbl.Text = noticeDs.Tables["STARTUPINFO_CURRENT_GET_BY_NAME"].Rows[0][2].ToString();
            }
            // The id saved here is the one that submit_btn_Click deletes.
            this.ViewState.Add( "HOMEPAGENUMBER", idStartupInfo );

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
            this.submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void submit_btn_Click(object sender, System.EventArgs e)
        {
            // The new record is created before the old one is deleted, so if the create call
            // throws, the current home page stays in place.
            StartupInfo newStartupInfo = new StartupInfo( int.Parse( this.homePageCandidates_ddl.SelectedItem.Value ) );
            newStartupInfo = sm.startupInfoCreate( newStartupInfo );
            sm.StartupInfoDelete( int.Parse( this.ViewState["HOMEPAGENUMBER"].ToString() ) );
            // Updated before the reload, although loadCurrentStartupInfo writes this key again
            // from the database.
            this.ViewState.Add( "HOMEPAGENUMBER", newStartupInfo.id.ToString() );
            loadCurrentStartupInfo();
            popupUtil.displayPopup( popup, "Update performed." );

        }

    }
}
