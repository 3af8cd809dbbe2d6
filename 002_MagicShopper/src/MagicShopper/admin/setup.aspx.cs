/*
 * First-run installer page. It builds a connection string from the entered server, database, login
 * and password, creates the schema and a first admin row, and saves the connection string to the
 * config file. Page_Load expects the agreement and setup-in-progress session flags that the
 * agreement page sets. When a stored connection string already works, the page asks a logged-in
 * admin to confirm instead of offering submit. Submit runs the setup queries and, on a database
 * error, runs the drop queries and shows the message; confirm drops first and then rebuilds. Both
 * end by writing the connection string, reloading configuration and redirecting to login.
 */
namespace MagicShopper.admin {
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceApi.Db;
	using com.dravirio.ECommerceApi.ECommException;
	using com.dravirio.ECommerceApi.Util;
	using System.Xml;
	using com.dravirio.ECommerceWebApi.Util;
	using EeekSoft.Web;
	
	using MagicShopper.utility;
	using MagicShopper.libraryUtil;
	
	using com.dravirio.ui.error;

	public class setup : AdminErrorHandler
	{
		protected System.Web.UI.WebControls.TextBox user_txt;
		protected System.Web.UI.WebControls.TextBox password_txt;
		protected System.Web.UI.WebControls.TextBox adminPass_txt;
		protected System.Web.UI.WebControls.TextBox adminEmail_txt;
		protected System.Web.UI.WebControls.TextBox adminSecret_txt;
		protected System.Web.UI.WebControls.TextBox adminAnswer_txt;
		protected System.Web.UI.HtmlControls.HtmlGenericControl confirm;
		protected System.Web.UI.WebControls.Button confirm_btn;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.TextBox databaseName_txt;
		protected PopupWin popup;
		protected System.Web.UI.WebControls.TextBox dbserverAddress_txt;
		protected System.Web.UI.WebControls.Button submit_btn;

		/// <summary>
		/// Each Redirect passes false, so the response is not ended and the rest of this method
		/// still runs in the same request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( SessionManager.get( ECommConstant.AGREEMENT) == null ){
				Response.Redirect( "setup1.aspx" , false);
			}

			if( SessionManager.get(ECommConstant.SETUPINPROGRESS) == null ){
				Response.Redirect( "login.aspx" , false);
			}

            // A stored connection string counts as a working install only if a query on the
            // category table runs without throwing. Any exception leaves the page in fresh-install
            // mode.
            if (SingletonFactory.ConfigReader.dbStrGet() != null) {
                bool isValidSetup = true;

                string connectStr = SingletonFactory.ConfigReader.dbStrGet();
                DbAccess dbAccessLocal = new DbAccess(connectStr);

                try {
                    string sqlLocal = "select  * from category";

                    dbAccessLocal.setSqlCommand(sqlLocal);
                    dbAccessLocal.executeNonQuery();
                }
                catch (Exception) {
                    isValidSetup = false;
                }

                // With a working install the admin must be logged in. The confirm panel replaces
                // the submit button, so a rerun goes through confirm_btn_Click, which drops the
                // existing tables first.
                if (isValidSetup) {
					AdminContext.checkIfValidUser( com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT ,Response,  Session ,"setup1" );
                    confirm.Visible = true;
                    submit_btn.Visible = false;
                    return;
                }
            }

			// Fresh-install mode: the login and database boxes are enabled and the confirm panel
			// is hidden. The submit button keeps its markup visibility.
			user_txt.Enabled = true;
			password_txt.Enabled = true;
			databaseName_txt.Enabled = true;
			confirm.Visible = false;
			return;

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
			this.submit_btn.Click += new System.EventHandler(this.submit_btn_Click);
			this.confirm_btn.Click += new System.EventHandler(this.confirm_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Validation must pass first. Each entered value then goes through SqlProcessor.escape
		/// before it is used in both the connection string and the admin insert.
		/// </summary>
		private void submit_btn_Click(object sender, System.EventArgs e)
		{
			if( ! validate()){
				return;
			}

			string user = SqlProcessor.escape(user_txt.Text);
			string password = SqlProcessor.escape(password_txt.Text);
			string adminpass = SqlProcessor.escape(adminPass_txt.Text);
			string adminemail = SqlProcessor.escape(adminEmail_txt.Text);
			string adminsecret = SqlProcessor.escape(adminSecret_txt.Text);
			string adminanswer = SqlProcessor.escape(adminAnswer_txt.Text);
			string databasename = SqlProcessor.escape(databaseName_txt.Text);
			string dbserveraddress = SqlProcessor.escape(dbserverAddress_txt.Text);

			// Example: server srv, database shop, user u1 and password p1 give Data
			// Source=srv;database=shop;uid=u1;pwd=p1.
			string connectStr = "Data Source=" + dbserveraddress +
				";database=" + databasename + ";uid=" + user + ";pwd=" + password;

			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, loading the query file does not fetch external entities or DTDs.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(ECommConstant.SETUPSQL);

			// The inner text of each /queries/query element is one statement, run in document
			// order.
			XmlNodeList nodeLst = XmlUtil.runXPathSelectMultipleNodes(xmlDoc, "/queries/query");

			// The admin email is stored as both the email and the user name. The name, address and
			// phone columns get fixed literal values.
			string adminInsert = "insert into admin (adminFN , adminLN , adminAdd1 , adminAdd2 , adminCity , adminState , adminZip , adminCountry , adminPhoneM , adminEmail ,  adminUserName , adminPassword , adminSecretQuestion , adminSecretAnswer )"
				+ "values ('admin', 'admin', 'add1', 'add2', 'city', 'ny', '11211', 'USA', '123456789', '"
				+ adminemail + "', '" + adminemail + "', '" 
				+ adminpass + "', '" + adminsecret + "', '" + adminanswer + "')";

			DbAccess dbAccessLocal = new DbAccess(connectStr);

			// Schema statements run before the admin insert so that the admin table exists. Only
			// ECommDbException is caught here; other exception types propagate.
			try {
				for( int i = 0 ; i < nodeLst.Count ; i++ ){
					XmlNode node = nodeLst[i];
					dbAccessLocal.setSqlCommand( node.InnerText );
					dbAccessLocal.executeNonQuery();
				}

				dbAccessLocal.setSqlCommand(adminInsert);
				dbAccessLocal.executeNonQuery();
			}
			catch (ECommDbException ex) {
				// The base exception's message is kept so it can be shown after cleanup.
				string msg = ex.GetBaseException().Message;

				// Runs the drop queries on the same DbAccess to remove a partial install. The
				// connection string is not saved on this path.
				XmlDocument xmlDocLocal  = new XmlDocument();
				xmlDocLocal.XmlResolver = null;
				xmlDocLocal.Load(ECommConstant.DROPSQL);

				nodeLst = XmlUtil.runXPathSelectMultipleNodes(xmlDocLocal, "/queries/query");

				for( int i = 0 ; i < nodeLst.Count ; i++ ){
					XmlNode node = nodeLst[i];
					dbAccessLocal.setSqlCommand( node.InnerText );
					dbAccessLocal.executeNonQuery();
				}
				popupUtil.displayPopup( popup, msg);
				return;
			}

			// Reached only when every statement succeeded. Configuration is written and reloaded,
			// the session is cleared, and configuration is reloaded again before the redirect to
			// login.
			setupConnectionString(connectStr);	
			popupUtil.displayPopup( popup, "Setup finished");
			// final steps
			SessionManager.clear();
			SingletonFactory.ConfigReader.initializeConfiguration();
			Response.Redirect("login.aspx" , false);
		}

		/// <summary>
		/// Rebuilds over an existing install: it runs every drop query, then the setup queries and
		/// the admin insert. There is no catch here, so a failing statement ends the method before
		/// the config is written.
		/// </summary>
		private void confirm_btn_Click(object sender, System.EventArgs e)
		{
			
			if( ! validate()){
				return;
			}
			string user = SqlProcessor.escape(user_txt.Text);
			string password = SqlProcessor.escape(password_txt.Text);
			string adminpass = SqlProcessor.escape(adminPass_txt.Text);
			string adminemail = SqlProcessor.escape(adminEmail_txt.Text);
			string adminsecret = SqlProcessor.escape(adminSecret_txt.Text);
			string adminanswer = SqlProcessor.escape(adminAnswer_txt.Text);
			string dbserveraddress = SqlProcessor.escape(dbserverAddress_txt.Text);
			string databasename = SqlProcessor.escape(databaseName_txt.Text);
			
			string connectStr = "Data Source=" + dbserveraddress +
				";database=" + databasename  + ";uid=" + user + ";pwd=" + password;

			// likely there is already a installation present so drop tables

			XmlDocument xmlDocLocal  = new XmlDocument();
			xmlDocLocal.XmlResolver = null;
			xmlDocLocal.Load(ECommConstant.DROPSQL);

			XmlNodeList nodeLstLocal = XmlUtil.runXPathSelectMultipleNodes(xmlDocLocal, "/queries/query");
			DbAccess dbAccessLocal = new DbAccess(connectStr);

			for( int i = 0 ; i < nodeLstLocal.Count ; i++ ){
				XmlNode node = nodeLstLocal[i];
				dbAccessLocal.setSqlCommand( node.InnerText );
				dbAccessLocal.executeNonQuery();
			}
			// reinitialize tables
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(ECommConstant.SETUPSQL);

			XmlNodeList nodeLst = XmlUtil.runXPathSelectMultipleNodes(xmlDoc, "/queries/query");

			string adminInsert = "insert into admin (adminFN , adminLN , adminAdd1 , adminAdd2 , adminCity , adminState , adminZip , adminCountry , adminPhoneM , adminEmail ,  adminUserName , adminPassword , adminSecretQuestion , adminSecretAnswer )"
				+ "values ('admin', 'admin', 'add1', 'add2', 'city', 'ny', '11211', 'USA', '123456789', '"
				+ adminemail + "', '" + adminemail + "', '" 
				+ adminpass + "', '" + adminsecret + "', '" + adminanswer + "')";

			// A new DbAccess built from the same connection string runs the rebuild.
			dbAccessLocal = new DbAccess(connectStr);

			for( int i = 0 ; i < nodeLst.Count ; i++ ){
				XmlNode node = nodeLst[i];
				dbAccessLocal.setSqlCommand( node.InnerText );
				dbAccessLocal.executeNonQuery();
			}

			dbAccessLocal.setSqlCommand(adminInsert);
			dbAccessLocal.executeNonQuery();

			// modify and save config
			setupConnectionString(connectStr);

			// Unlike submit, this path does not clear the session before redirecting.
			popupUtil.displayPopup( popup, "Setup Finished.");
			Response.Redirect("login.aspx" , false);
		}

		/// <summary>
		/// Overwrites the dbStr element of the config file at CONFIG_PATH with the new string and
		/// saves it. It then reloads configuration so that ConfigReader.dbStrGet returns the new
		/// value to the Page_Load check on later requests.
		/// </summary>
		private void setupConnectionString(string connectStr){
			XmlFileWriter web = new XmlFileWriter(ECommConstant.CONFIG_PATH,"config",false);
			web.modifyXmlElement("config","dbStr", connectStr);
			web.writeToFile();
			SingletonFactory.ConfigReader.initializeConfiguration();
		}

		/// <summary>
		/// Registers required checks for every text box, plus an email format check on the admin
		/// email, then runs page validation. A single failing check makes the result false.
		/// </summary>
		private bool validate(){
			UIValidation.isRequired( dynaValidator , user_txt.Text ,true, "User name required.");
			UIValidation.isRequired( dynaValidator , password_txt.Text ,true, "Password required.");
			UIValidation.isRequired( dynaValidator , databaseName_txt.Text ,true, "Database name required.");
			UIValidation.isRequired( dynaValidator , adminPass_txt.Text ,true, "Admin password required.");
			UIValidation.isRequired( dynaValidator , adminEmail_txt.Text ,true, "Admin email required.");
			// isEmail
			UIValidation.isEmail( dynaValidator , adminEmail_txt.Text ,true, "Valid email required.");
			UIValidation.isRequired( dynaValidator , adminSecret_txt.Text ,true, "Secret question required.");
			UIValidation.isRequired( dynaValidator , adminAnswer_txt.Text ,true, "Secret answer required.");
			UIValidation.isRequired( dynaValidator , dbserverAddress_txt.Text ,true, "Database server name required.");
			Page.Validate();
			if( Page.IsValid ){
				return true;
			}
			return false;
		}
		
	}
}
