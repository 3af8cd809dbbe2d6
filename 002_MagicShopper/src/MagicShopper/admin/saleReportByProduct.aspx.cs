/*
 * Admin page that reports sales per product between two dates chosen from one shared pop-up
 * calendar. The from and to buttons show the calendar and set a flag in view state that says which
 * box it should fill. The calendar's selection handler reads that flag, writes the formatted date
 * into the matching box, clears the flag and hides the calendar. Report and export both run the
 * same required-date check first. Report binds the grid to the business manager's product sales
 * result, and export passes the grid to the spreadsheet export helper.
 */
namespace MagicShopper.admin {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;


    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ECommerceApi.Constants;
    using com.dravirio.ECommerceApi.Db;
    using com.dravirio.ECommerceApi.ECommException;
    using com.dravirio.ECommerceApi.Util;
    using com.dravirio.ECommerceBusinessApi;

    using com.dravirio.ECommerceWebApi.Util;

    using com.dravirio.ui.error;


    public class saleReportByProduct : AdminErrorHandler {

        protected TextBox from_txt;
        protected Button from_btn;
        protected Calendar date_cal;
        protected TextBox to_txt;
        protected Button to_btn;
        protected Button report_btn;
        protected Button export_btn;
        protected DataGrid salesGrid_dg;

        /// <summary>
        /// These focus fields only hold their value for the request that sets them. The value that
        /// reaches the later calendar postback is the copy stored under the FROM_FOCUS and TO_FOCUS
        /// view state keys.
        /// </summary>
        private bool from_focus = false;
        protected ValidationSummary ValidationSummary1;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        private bool to_focus = false;

        /// <summary>
        /// Runs on every request, postback or not, so the admin check comes before any button
        /// handler. Session cleanup is done only on the first, non-postback load.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            // Put user code to initialize the page here
            utility.AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, Response, Session, "saleReportByProduct");
            if (!IsPostBack) {

                MagicShopper.utility.SessionManager.sessionGarbageCollect();
            }
        }

        /// <summary>
        /// Event wiring happens during Init, so the handlers are in place before ASP.NET raises
        /// postback events later in the page lifecycle.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.from_btn.Click += new EventHandler(from_btn_Click);
            this.date_cal.SelectionChanged += new EventHandler(date_cal_SelectionChanged);
            this.to_btn.Click += new EventHandler(to_btn_Click);
            this.export_btn.Click += new EventHandler(export_btn_Click);
            this.report_btn.Click += new EventHandler(report_btn_Click);
            this.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Starts a new range: it clears both dates and the grid's source, then marks the calendar
        /// as picking the start date.
        /// </summary>
        private void from_btn_Click(object sender, System.EventArgs e) {
            clearControls();
            date_cal.Visible = true;
            from_focus = true;
            ViewState.Add("FROM_FOCUS", from_focus);
        }

        /// <summary>
        /// Keeps any start date already entered. It leaves FROM_FOCUS as it is, so if a start pick
        /// is still pending, the next calendar click fills the start box first.
        /// </summary>
        private void to_btn_Click(object sender, System.EventArgs e) {
            date_cal.Visible = true;
            to_focus = true;
            ViewState.Add("TO_FOCUS", to_focus);
        }

        /// <summary>
        /// Drops only the grid's data source reference; nothing is rebound here.
        /// </summary>
        private void clearControls() {
            to_txt.Text = "";
            from_txt.Text = "";
            salesGrid_dg.DataSource = null;
        }

        /// <summary>
        /// Returns before querying when either date is empty. The dates are passed as the box text,
        /// which is in the configured DateTimeConfig format.
        /// </summary>
        private void report_btn_Click(object sender, EventArgs e) {
            if (!verifyFields())
                return;

            BusinessManager bizMgr = SingletonFactory.BusinessManager;
            salesGrid_dg.DataSource = bizMgr.salesReportByProduct(from_txt.Text, to_txt.Text);
            salesGrid_dg.DataBind();

        }


        /// <summary>
        /// Start has priority: FROM_FOCUS is checked first, with a null guard. The TO_FOCUS branch
        /// runs only when FROM_FOCUS is missing or false. Example: the from button, then a click on
        /// a day, fills from_txt and stores FROM_FOCUS as false. The to button, then a click, fills
        /// to_txt.
        /// </summary>
        private void date_cal_SelectionChanged(object sender, System.EventArgs e) {
            if (ViewState["FROM_FOCUS"] != null && (bool)ViewState["FROM_FOCUS"]) {
                from_txt.Text =
                        MagicShopper.utility.DateUtil.dateFormatConvert(date_cal.SelectedDate,
                                SingletonFactory.DateTimeConfig.Format);

                from_focus = false;
                ViewState.Add("FROM_FOCUS", from_focus);
            } else if ((bool)ViewState["TO_FOCUS"]) {
                to_txt.Text =
                        MagicShopper.utility.DateUtil.dateFormatConvert(date_cal.SelectedDate,
                                SingletonFactory.DateTimeConfig.Format);

                to_focus = false;
                ViewState.Add("TO_FOCUS", to_focus);
            }

            // Hidden after each selection, whichever box was filled.
            date_cal.Visible = false;
        }

        /// <summary>
        /// Registers both required checks with the validator on each call, then runs page
        /// validation. The result is Page.IsValid, which is false if any validator on the page
        /// fails.
        /// </summary>
        private bool verifyFields() {
            UIValidation.isRequired(dynaValidator, from_txt.Text, true, "Start date required.");
            UIValidation.isRequired(dynaValidator, to_txt.Text, true, "End date required.");

            Page.Validate();

            if (Page.IsValid) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fetches no data itself, so the exported file holds whatever rows the grid has from the
        /// last report on this page.
        /// </summary>
        private void export_btn_Click(object sender, System.EventArgs e) {
            if (!verifyFields())
                return;
            FileUtil.exportToXLS(this, salesGrid_dg, "salesByProduct");
        }

    }
}
