namespace MagicShopper.admin
{
	using System;
	using MagicShopper.utility;
	using com.dravirio.ui.error;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using EeekSoft.Web;
	using log4net;

	/// <summary>
	///	Summary description for trial1.
	/// </summary>
	public class trial : AdminErrorHandler
    {
        protected System.Web.UI.WebControls.Label time_lbl;
        protected System.Web.UI.WebControls.TextBox message_lbl;
        protected System.Web.UI.WebControls.Button ok_btn;

		/// <summary>
		/// The licence check runs only on first load; the label then keeps its text across
		/// postbacks through ViewState.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				com.dravirio.ECommerceApi.Util.LicenseManager lm = com.dravirio.ECommerceApi.Basic.SingletonFactory.LicenseManager;
				int days = lm.trialLicenseDaysRemaining();
                                
                // Zero and negative both count as expired, and the remaining-days text is skipped.
                if (days <= 0)
                {
                    time_lbl.Text = "Trial Expired, please register !!";
                    return;
                }
                time_lbl.Text = "Days Remaining = " + days;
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
			this.ok_btn.Click += new System.EventHandler(this.ok_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ok_btn_Click(object sender, System.EventArgs e)
		{
			// Passing false ends the request without a ThreadAbortException. If there is no
			// "redirect" parameter, Get returns null, which concatenates as an empty string.
			Response.Redirect("login.aspx?trial=read&redirect=" + Request.QueryString.Get("redirect"), false);
		}
	}
}
