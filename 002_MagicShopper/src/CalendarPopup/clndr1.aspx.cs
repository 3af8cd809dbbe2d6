namespace CalendarPopup
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for DefaultPage.
	/// </summary>
	public class DefaultPage : System.Web.UI.Page
   {
      protected System.Web.UI.WebControls.TextBox txtEventName;
		protected System.Web.UI.WebControls.TextBox txtEventDate;
		protected System.Web.UI.WebControls.ValidationSummary valSummary;
      protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
      protected System.Web.UI.WebControls.CompareValidator valcDisplayStartDate;
      protected System.Web.UI.WebControls.Label lblMessage;
      protected System.Web.UI.WebControls.RequiredFieldValidator valrEventDate;
      protected System.Web.UI.WebControls.Button btnSubmit;

      private void Page_Load(object sender, System.EventArgs e)
      {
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
      {    
         this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
         this.Load += new System.EventHandler(this.Page_Load);
      }
		#endregion

      /// <summary>
      /// Validators run on the server before this handler, so IsValid already reflects every
      /// validator on the form.
      /// </summary>
      private void btnSubmit_Click(object sender, System.EventArgs e)
      {
         if (Page.IsValid)
         {
            lblMessage.Text = "Congratulations, you have entered valid data!";
            lblMessage.CssClass = "success";
         }
         else
         {
            lblMessage.Text = "Somehow, you have entered invalid data!";
            lblMessage.CssClass = "required";
         }
         // The label is shown in both outcomes; only its text and CSS class differ.
         lblMessage.Visible = true;
      }
	}
}
