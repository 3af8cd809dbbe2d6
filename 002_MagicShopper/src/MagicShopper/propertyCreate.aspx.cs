/*
 * Lets an administrator create a new property name with its list of values, and browse the values
 * of properties that already exist. create_btn validates the name and locks it, and property_btn
 * appends each value to an ArrayList kept in view state under AL_PROPERTYVALUE and rebuilds the
 * list box from it. finish saves the name through the service manager, then saves one value per
 * list entry using the new name's id. Afterwards the controls, the stored list and the
 * existing-properties drop-down are reset, and choosing an entry in that drop-down fills values_lb
 * with its values.
 */
namespace MagicShopper {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MagicShopper.utility;
	using com.dravirio.ECommerceWebApi.Util;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder;
	using EeekSoft.Web;
	using System.Collections;
	using Maverick.Crazy.Web.Controls;
	using com.dravirio.ui.error;


	public class propertyCreate : AdminErrorHandler {  
		protected System.Web.UI.WebControls.TextBox propertyName_txt;
		protected System.Web.UI.WebControls.Button create_btn;
		protected EeekSoft.Web.PopupWin popup;
		protected System.Web.UI.WebControls.DropDownList property_ddl;
		private bool hide;

		protected System.Web.UI.WebControls.ListBox values_lb;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.TextBox propValue_txt;
		protected System.Web.UI.WebControls.Button property_btn;
		protected System.Web.UI.WebControls.ListBox property_lb;
		protected System.Web.UI.WebControls.Button finish;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;

		private void Page_Load(object sender, System.EventArgs e) {
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT, this.Response, this.Session, "propertyCreate");
			if(!Page.IsPostBack) {
				SessionManager.sessionGarbageCollect();

				// The value list lives in view state, so it belongs to this page instance and
				// starts empty on each first request.
				ArrayList arl = new ArrayList();
				ViewState.Add("AL_PROPERTYVALUE", arl);
				//do not display a button until user signal ends rotine
				hide = false;
				loadProperty();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.create_btn.Click += new System.EventHandler(this.create_btn_Click);
			this.property_btn.Click += new System.EventHandler(this.property_btn_Click);
			this.finish.Click += new System.EventHandler(this.finish_Click);
			this.property_ddl.SelectedIndexChanged += new System.EventHandler(this.property_ddl_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The list is changed in place; because the StateBag holds that same object, the added
		/// value is saved with view state at the end of the request.
		/// </summary>
		private void property_btn_Click(object sender, System.EventArgs e) {
			if (!verifyAddValueModule()) {
				return;
			}

			ArrayList l = (ArrayList) ViewState["AL_PROPERTYVALUE"];
			l.Add(propValue_txt.Text);

			// Rebuilding from the list keeps the list box in the same order as the stored values.
			property_lb.Items.Clear(); //necessary to put the items again from the session list

			foreach(object o in l) {				
				property_lb.Items.Add(o.ToString());
			}

			//disable the properties that cannot be changed once is made it
			propertyName_txt.Enabled = false;
			propValue_txt.Text = "";
		}

		/// <summary>
		/// Saves only after verifyPropertyListBox finds at least one value. The name is created
		/// first because each value needs its id; a name "Color" with values Red and Blue gives one
		/// propertyNameCreate call and two propertyValueCreate calls.
		/// </summary>
		private void finish_Click(object sender, System.EventArgs e) {

			if (!verifyPropertyListBox()) {
				return;
			}
			
			PropertyName pn = new PropertyName(propertyName_txt.Text);
			pn = SingletonFactory.ServiceManager.propertyNameCreate(pn);
			// The new id is kept in view state and read back for each value.
			ViewState.Add("ID_PROPERTYNAME", pn.id);

			ArrayList l = (ArrayList) ViewState["AL_PROPERTYVALUE"];

			foreach(object o in l) {
				PropertyValue pv = new PropertyValue(Convert.ToInt32(ViewState["ID_PROPERTYNAME"]), o.ToString());
				pv = SingletonFactory.ServiceManager.propertyValueCreate(pv);
			}

			// clearSession replaces the list with an empty one, and loadProperty reloads the
			// drop-down so the new property appears in it.
			clearControls();
			clearSession();
			loadProperty();
			popupUtil.displayPopup(popup, "Property " + pn.propertyName + " was just created");
		}

		private void loadProperty() {
			DataSet dsProp = SingletonFactory.BusinessManager.propertyNameAllGet();
			UIUtil.populate_ddl(property_ddl, dsProp, "PROPERTYNAME_ALL_GET", 1, "Existing Properties");		
		}

		private void clearSession() {
			ArrayList arl = new ArrayList();
			ViewState.Add("AL_PROPERTYVALUE", arl);
		}

		#region button and events
		private void create_btn_Click(object sender, System.EventArgs e) {

			if (!verifyCreatePropertyModule()) {
				return;
			}

			hide = true;
			create_btn.Enabled = false;
			propertyName_txt.Enabled = false;
		}

		private void clearControls() {
			propertyName_txt.Enabled = true;
			create_btn.Enabled = true;
			hide = false;
			propValue_txt.Text = "";
			propertyName_txt.Text = "";
			property_lb.Items.Clear();
			values_lb.Items.Clear();
		}

		/// <summary>
		/// Choosing the prompt entry clears the form instead of loading values.
		/// </summary>
		private void property_ddl_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!UIUtil.checkDDL(property_ddl.SelectedIndex)) {
				clearControls();
				return;
			}

			DataSet propValDs = SingletonFactory.BusinessManager.propertyValueGet(Convert.ToInt32(property_ddl.SelectedItem.Value));
			UIUtil.populate_lb(values_lb, propValDs, "PROPERTYVALUE_GET", 1);			
		}
		#endregion

		#region UI control VALIDATION
		private bool verifyCreatePropertyModule() {

			UIValidation.isRequired(this.dynaValidator, this.propertyName_txt.Text, true, "Property name required.");
			
			Page.Validate();

			if (Page.IsValid) {
			   return true;
			} else {
				return false;
			}
		}

		private bool verifyAddValueModule() {

			UIValidation.isRequired(this.dynaValidator, this.propValue_txt.Text, true, "Property value required.");
			
			Page.Validate();

			if (Page.IsValid) {
			   return true;
			} else {
				return false;
			}
		}

				private bool verifyPropertyListBox() {

			UIValidation.hasItems(dynaValidator, this.property_lb, true, "Property list cannot be empty.");
			
			Page.Validate();

			if (Page.IsValid) {
			   return true;
			} else {
				return false;
			}
		}
		#endregion
	}
}
