namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using com.dravirio.ECommerceApi.Constants;
  
	/// <summary>
	///		Summary description for registerConfirmation.
	/// </summary>
	public class registerConfirmation : com.dravirio.ui.error.ErrorHandler
	{
		protected System.Web.UI.WebControls.Button shoppingCart_btn;
		protected System.Web.UI.WebControls.Label email_lbl;
		protected System.Web.UI.WebControls.Button home_btn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The email comes straight from the query string, so it is HTML-encoded before
			// display. A missing email leaves the label blank.
			email_lbl.Text = Server.HtmlEncode(Request.QueryString.Get("email"));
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
			this.home_btn.Click += new System.EventHandler(this.home_btn_Click);
			this.shoppingCart_btn.Click += new System.EventHandler(this.shoppingCart_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void shoppingCart_btn_Click(object sender, System.EventArgs e)
		{
				// Passing false lets the response finish without aborting the thread.
				Response.Redirect("shopCart.aspx",false);
		}

		private void home_btn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("hotseller.aspx",false);
		}
	}
}
