/*
 * Lets an administrator edit per-state tax rates in two stages. Page_Load fetches all rates, keeps
 * them in ViewState as a Hashtable of taxId text to rate text, and fills the state list. Picking a
 * state copies its rate into the text box. Each update validates the entry and overwrites that
 * state's rate in the table. Finish sends the whole table to the service manager in one call and
 * stays disabled until an update has run.
 */
namespace MagicShopper.admin
{
	using System;
	using System.Data;
	using System.Collections;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ui.error;
	using MagicShopper.utility;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using EeekSoft.Web;
	using log4net;


	/// <summary>
	///	Summary description for taxUpdate1.
	/// </summary>
	public class taxUpdate1 : AdminErrorHandler
    {
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DropDownList state_ddl;
        protected System.Web.UI.WebControls.TextBox tax_txt;
        protected System.Web.UI.WebControls.Button update_btn;
        /// <summary>
        /// Taken from the shared factory when the page object is built; only the finish step uses
        /// it.
        /// </summary>
        private com.dravirio.ECommerceApi.ServiceManager sm = com.dravirio.ECommerceApi.Basic.SingletonFactory.ServiceManager;
        protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
        protected System.Web.UI.WebControls.Button finish_btn;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FIELDSET1;
        protected EeekSoft.Web.PopupWin popup;
        protected System.Web.UI.WebControls.Button updat_btn;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The admin check runs on every request, postbacks included, before any data is read.
			AdminContext.checkIfValidUser(com.dravirio.ECommerceApi.Basic.AbstractPrimaryObject.ADMIN_INT,Response,Session, "taxUpdate1");                
			if(!this.IsPostBack)
			{                
                SessionManager.sessionGarbageCollect();
				

				DataSet dsSt = com.dravirio.ECommerceApi.Basic.SingletonFactory.BusinessManager.taxAllGet();
				// The rates table must be stored here on first load, because the dropdown and
				// update handlers both cast it straight from ViewState.
				ViewState.Add("TAXES_ALL",getTaxValues(dsSt));
				state_ddl.Items.Clear();
				UIUtil.populate_ddl(state_ddl,dsSt,"TAX_ALL_GET",1,"Select");
				finish_btn.Enabled = false;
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
			this.state_ddl.SelectedIndexChanged += new System.EventHandler(this.state_ddl_SelectedIndexChanged);
			this.updat_btn.Click += new System.EventHandler(this.updat_btn_Click);
			this.finish_btn.Click += new System.EventHandler(this.finish_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private bool verifyTax()
		{	
			UIValidation.isFloat(dynaValidator,tax_txt.Text,false,"Tax format wrong");
			UIValidation.dropDownListNoZeroSelectedItem(dynaValidator, state_ddl.SelectedIndex,true,"State required.");
			this.Validate();
			if(Page.IsValid)
			{
				return true;
			}
			return false;
		}

		private void finish_btn_Click(object sender, System.EventArgs e)
		{
			// Reads the table that updat_btn_Click stores under this key. Each key is parsed to an
			// int id and each value to a float rate, so every state is sent, including states left
			// unchanged.
			IDictionaryEnumerator it = ((Hashtable)ViewState["TAX_ALL"]).GetEnumerator();
			ArrayList taxes = new ArrayList();
			while(it.MoveNext())
			{
				com.dravirio.ECommerceApi.Builder.Tax tax = new com.dravirio.ECommerceApi.Builder.Tax(int.Parse(it.Key.ToString()),float.Parse(it.Value.ToString()));
				taxes.Add(tax);
			}
			sm.taxUpdate((com.dravirio.ECommerceApi.Builder.Tax[]) taxes.ToArray(typeof(com.dravirio.ECommerceApi.Builder.Tax)));
			popupUtil.displayPopup(popup,"Tax Updated");
		}

		private void state_ddl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Hashtable values = (Hashtable)ViewState["TAXES_ALL"];
			// The loop stops at the first key whose integer value equals the selected id; if none
			// matches, the text box keeps its previous text.
			int index = int.Parse(state_ddl.SelectedItem.Value);
			IDictionaryEnumerator it = values.GetEnumerator();
			while(it.MoveNext())
			{
				if(int.Parse(it.Key.ToString()) == index)
				{
					tax_txt.Text = it.Value.ToString();
					break;
				}
			}
		}

		private Hashtable getTaxValues(DataSet ds)
		{
			Hashtable taxvalues = new Hashtable();
			foreach(DataRow dr in ds.Tables["TAX_ALL_GET"].Rows)
			{
				// Hashtable.Add throws if two rows share a taxId.
				taxvalues.Add(dr["taxId"].ToString(),dr["rate"].ToString());
			}
			return taxvalues;
		}

		private void updat_btn_Click(object sender, System.EventArgs e)
		{
			// A failed check returns before the table is touched, so finish stays as it was.
			if(!verifyTax())
			{
				return;
			}
			finish_btn.Enabled = true;
			Hashtable values = (Hashtable)ViewState["TAXES_ALL"];
			IDictionaryEnumerator it = values.GetEnumerator();
			while(it.MoveNext())
			{
				if(int.Parse(it.Key.ToString()) == int.Parse(state_ddl.SelectedValue))
				{
					// Removing during enumeration works only because the loop breaks right after;
					// going on would use an invalidated enumerator.
					values.Remove(it.Key);
					break;
				}
			}
			// The rate is stored as entered under the dropdown value, so state 5 with 7.25 becomes
			// key "5" with value "7.25".
			values.Add(state_ddl.SelectedValue,this.tax_txt.Text);
			tax_txt.Text = "";
			state_ddl.SelectedIndex = 0;
			// The edited table is the same object read from TAXES_ALL; it is stored again under
			// the key that finish_btn_Click reads.
			ViewState.Add("TAX_ALL",values);
		}
	}
}
