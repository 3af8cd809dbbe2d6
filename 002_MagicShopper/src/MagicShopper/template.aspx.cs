/*
 * Page whose load handler only writes a debug log entry. Its designer setup creates two SQL Server
 * connection objects. Both use Windows integrated authentication, and they differ in their initial
 * catalog.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using log4net;

namespace MagicShopper
{
	public class template : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label name_lbl;
		protected System.Web.UI.WebControls.Image prodImg;
		protected System.Web.UI.WebControls.ImageButton enlarge_btn;
		protected System.Web.UI.WebControls.Label manu_lbl;
		protected System.Web.UI.WebControls.Label price_lbl;
		protected System.Web.UI.WebControls.Label desc_lbl;
		protected System.Web.UI.WebControls.TextBox qty_txt;

		/// <summary>
		/// Logger named after the declaring type, resolved once through reflection when the class
		/// is initialized.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		protected System.Data.SqlClient.SqlConnection sqlConnection1;
		protected System.Data.SqlClient.SqlConnection sqlConnection2;
		protected System.Web.UI.WebControls.ImageButton add_btn;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Log.Debug("DEBUG");
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlConnection2 = new System.Data.SqlClient.SqlConnection();
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "workstation id=dbhost.example;packet size=4096;integrated security=SSPI;data source=dbhost.example;" +
				"persist security info=False;initial catalog=ECommerce1";
			// 
			// sqlConnection2
			// 
			this.sqlConnection2.ConnectionString = "workstation id=dbhost.example;packet size=4096;integrated security=SSPI;initial catalog" +
				"=ECommerce2;persist security info=False";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
