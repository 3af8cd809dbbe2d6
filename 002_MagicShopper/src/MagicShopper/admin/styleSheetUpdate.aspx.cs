namespace MagicShopper.admin
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using com.dravirio.ECommerceApi.Basic;
    using com.dravirio.ECommerceApi.Constants;
    using com.dravirio.ECommerceWebApi.Util;
    using com.dravirio.ui.error;    
    /// <summary>
    ///		Summary description for styleSheetUpdate.
    /// </summary>
    public class styleSheetUpdate : AdminErrorHandler
    {
        protected System.Web.UI.WebControls.TextBox css_tb;
        protected System.Web.UI.WebControls.Button update_btn;
        protected EeekSoft.Web.PopupWin popup;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            utility.AdminContext.checkIfValidUser( (int)AbstractPrimaryObject.ADMIN_INT, Response, Session, "styleSheetUpdate" );
            if( !this.Page.IsPostBack )
            {	
                
                // The file is read on first load only. On postback, css_tb keeps the text being
                // edited.
                System.IO.StreamReader str = System.IO.File.OpenText(ECommConstant.CSS_FILE_SHOPPER);

                css_tb.Text = str.ReadToEnd();
                str.Close();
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
            this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void update_btn_Click(object sender, System.EventArgs e)
        {
            // The text is read from CSS_FILE_SHOPPER but written to CSS_FILE_NAME in
            // CSS_SHOPPER_SIDE_DIRECTORY. Both must name the same file for edits to show on the
            // next load.
            FileUtil fileUtil = new FileUtil(Server);
            // The ".bak" argument is the extension given to the backup copy.
            fileUtil.overwriteTextFileAndBackup( ECommConstant.CSS_FILE_NAME, 
                                                 ECommConstant.CSS_SHOPPER_SIDE_DIRECTORY,
                                                 css_tb.Text,
                                                 ".bak" );

            popupUtil.displayPopup( popup, "Stylesheet updated" );
        }
    }
}
