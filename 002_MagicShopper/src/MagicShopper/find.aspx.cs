/*
 * An admin search page that looks up objects of one type by the entered text and lists each hit as
 * a link to findForward.aspx. Page_Load runs on every request. It checks the admin user, sets
 * objType from the type query value (category by default) and picks the field label.
 * find_Btn_Click then validates the text, calls ServiceManager.find and builds one table row per
 * returned id.
 */
namespace MagicShopper
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using System.Web.Security;
	
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Util;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi;
	using Maverick.Crazy.Web.Controls;
	using MagicShopper.utility;


	/// <summary>
	///		Web Page.
	/// </summary>
	public class Find : com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.TextBox find_txt;
		protected System.Web.UI.WebControls.Button find_Btn;
		protected System.Web.UI.WebControls.Table find_Tbl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl property_fs;
		protected System.Web.UI.WebControls.Label find_lbl;
		protected System.Web.UI.WebControls.Label label_txt;
		protected System.Web.UI.WebControls.Label notFind_lbl;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		/// <summary>
		/// Set by Page_Load on every request, postbacks included, before the click handler reads
		/// it.
		/// </summary>
		private string objType;

		

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"find");
			SessionManager.sessionGarbageCollect();

			if(this.Request.QueryString.Get("type")!=null)
			{
				objType=this.Request.QueryString.Get("type");
               		// Only the displayed heading is HTML-encoded; objType itself keeps the raw
               		// query value.
               		find_lbl.Text="FIND " + Server.HtmlEncode(objType.ToString().ToUpper());
				this.checkObject(objType);
			}
			else 
			{
				objType="category";
				find_lbl.Text="FIND " + objType.ToString().ToUpper();
				this.checkObject(objType);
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
			this.find_Btn.Click += new System.EventHandler(this.find_Btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void find_Btn_Click(object sender, System.EventArgs e)
		{

			if(!this.verifyFields())
				return;

			notFind_lbl.Text = "";

			ServiceManager sm = SingletonFactory.ServiceManager;
			// The search text passes through SqlProcessor.escape before it reaches
			// ServiceManager.find.
			FindResultBuilder result = sm.find(this.objType,
				SqlProcessor.escape(this.find_txt.Text));
			int[] idArray=result.Ids;
			
			// An empty result only sets the Not Found label; the loop below then adds no rows.
			if(idArray.Length==0)
			{
				notFind_lbl.Text = "Not Found";
				notFind_lbl.ForeColor=Color.Red;
			}

			ArrayList dataList=result.Data;

			// The first element of result.Data holds the display names, read with the same index
			// as idArray, so dataStr[i] names the object whose id is idArray[i].
			string[] dataStr=(string[]) dataList[0];

			for (int i = 0; i < idArray.Length; i++) 
			{
				//create a new cell
				TableRow cell_row = new TableRow();
				TableCell cell_tc_0 = new TableCell();
				TableCell cell_tc_1 = new TableCell();
				//name linked
				HyperLink nameLabel = new HyperLink();
				nameLabel.Text=HttpUtility.HtmlEncode(dataStr[i]);
				nameLabel.NavigateUrl="findForward.aspx?type="+this.objType+"&id=" + idArray[i];

				//number
				cell_tc_0.Text = idArray[i].ToString();
				cell_tc_1.Controls.Add(nameLabel);
				cell_tc_1.Width = new Unit(100);
				cell_tc_0.Width = new Unit(30);

				cell_row.Cells.Add(cell_tc_0);
				cell_row.Cells.Add(cell_tc_1);
				// Even rows get a white background: rows 0, 2 and 4 are white, and rows 1 and 3
				// keep the table default.
				if(i%2==0)
					cell_row.BackColor = Color.White;
				this.find_Tbl.Rows.Add(cell_row);
			}
			this.find_Tbl.GridLines = GridLines.Both;
			this.find_Tbl.Visible=true;
		}

		private void checkObject(string objType)
		{
			// Matching ignores case: type=Product or type=SHOPPER gives "Name or Number", while
			// type=order falls to "Number".
			if(objType.ToLower().Equals("product".ToLower())
				||objType.ToLower().Equals("category".ToLower())
				||objType.ToLower().Equals("subcategory".ToLower())
				||objType.ToLower().Equals("shopper".ToLower())
				||objType.ToLower().Equals("shoppingCartItem".ToLower()))
				label_txt.Text = "Name or Number";
			else
				label_txt.Text = "Number";
		}

		#region VERIFICATIONS

		private bool verifyFields()
		{
         
			// The required check on the search text is handed to dynaValidator; Page.Validate then
			// sets Page.IsValid from all validators on the page.
			UIValidation.isRequired(this.dynaValidator,this.find_txt.Text,true,
				"Name or number required");

			this.Page.Validate();

			//make sure that all controls pass verification
			if(this.Page.IsValid)
			{
				//yeah passed all verification
				return true;
			}

			//it is required
			return false;
		}
		#endregion
	}
}
