/*
 * First setup step: shows the agreement text read from the ECommConstant.AGREEMENT file in a rich
 * text box. On agreement, it sets the two session flags that setup.aspx checks and redirects to
 * enterlicense.aspx.
 */
namespace MagicShopper.admin {
    using System;
    using System.IO;

    using com.dravirio.ECommerceApi.Constants;

    using com.dravirio.ui.error;

    using MagicShopper.utility;

    /// <summary>
    /// Summary description for setup1.
    /// </summary>
    public class setup1 : AdminErrorHandler {
        protected FreeTextBoxControls.FreeTextBox agreebox_ftb;
        protected System.Web.UI.WebControls.Button agree_btn;

        /// <summary>
        /// Reads the whole file on every load, postbacks included, so the box is refilled from disk
        /// each time.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            StreamReader strstream = File.OpenText(ECommConstant.AGREEMENT);

            agreebox_ftb.Text = strstream.ReadToEnd();

            strstream.Close();
        }

        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.agree_btn.Click += new EventHandler(agree_btn_Click);
            this.Load += new EventHandler(this.Page_Load);
        }

        private void agree_btn_Click(object sender, System.EventArgs e) {
            SessionManager.add(ECommConstant.AGREEMENT, true, false);
            SessionManager.add(ECommConstant.SETUPINPROGRESS, true, false);
            Response.Redirect("enterlicense.aspx", false);
        }

    }
}
