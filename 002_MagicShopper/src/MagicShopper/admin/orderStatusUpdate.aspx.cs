/*
 * An admin page for loading one order status by its number, editing it and saving it back. The
 * number comes from the "id" query string on first load or from the search box, and is kept in
 * view state under ID_ORDERSTATUS so that later postbacks can still reach it. updateControlsFromId
 * fetches the record through the service manager and populateFields fills the controls. The
 * shipped and fulfilled dates live in view state, set by the lookup or by a calendar pick.
 * update_btn_Click rebuilds an OrderStatus from the controls, saves it and resets the form for the
 * next search.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Maverick.Crazy.Web.Controls;
using com.dravirio.ECommerceWebApi.Util;
using System.Web.Util;
using EeekSoft.Web;
using MagicShopper.utility;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Basic;
using System.Web.Security;

namespace MagicShopper.admin
{
	public class orderStatusUpdate : com.dravirio.ui.error.AdminErrorHandler
	{
		protected System.Web.UI.WebControls.TextBox notes_txt;
		protected System.Web.UI.WebControls.TextBox insertID_txt;
		protected System.Web.UI.WebControls.Button search_btn;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Fieldset1;
		protected System.Web.UI.WebControls.CheckBox suspended_chb;
		protected System.Web.UI.WebControls.TextBox dateShipped_txt;
		protected System.Web.UI.WebControls.Button updateShipped_btn;
		protected System.Web.UI.WebControls.Button updateFulfilled_btn;
		protected System.Web.UI.WebControls.Label hidden_lbl;
		protected System.Web.UI.WebControls.Calendar calendar_cal;
		protected System.Web.UI.WebControls.Button update_btn;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected DynaValidator dynaValidator;
		protected PopupWin popup;
		protected System.Web.UI.WebControls.TextBox shippingNumber_txt;
		protected System.Web.UI.WebControls.RadioButtonList statusStage_rb;
		protected System.Web.UI.WebControls.TextBox dateDelivered_txt;
		protected System.Web.UI.WebControls.TextBox carrierWebsite_txt;
		protected System.Web.UI.WebControls.TextBox carrierType_txt;
		private string id;
		// The dates to save are kept per page in its view state, not shared between requests.
		private DateTime dateShipped { get { return ViewState["dateShipped"] == null ? ECommConstant.UNDEFINED_DATETIME : (DateTime)ViewState["dateShipped"]; } set { ViewState["dateShipped"] = value; } }
		/// <summary>
		/// Reads ECommConstant.UNDEFINED_DATETIME until populateFields or a calendar pick stores a
		/// value; update_btn_Click saves whatever is held here.
		/// </summary>
		private DateTime dateFulfilled { get { return ViewState["dateFulfilled"] == null ? ECommConstant.UNDEFINED_DATETIME : (DateTime)ViewState["dateFulfilled"]; } set { ViewState["dateFulfilled"] = value; } }
		public orderStatusUpdate()
		{}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, before any order data is read or changed.
			AdminContext.checkIfValidUser(AbstractPrimaryObject.ADMIN_INT,Response,Session,"orderStatusUpdate");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
				// Opening with an id locks the search box and button, so only that order can be
				// edited until a save re-enables them. int.Parse throws on a non-numeric id.
				if(Request.QueryString.Get("id") != null)
				{
					id = Request.QueryString.Get("id");
					ViewState.Add("ID_ORDERSTATUS",id);
					updateControlsFromId(int.Parse(id));
					insertID_txt.Enabled = false;
					search_btn.Enabled = false;
				}
				
			}
		}
		private void updateControlsFromId(int id)
		{
			OrderStatus os = SingletonFactory.ServiceManager.orderStatusLookup(id);
			// A missing record disables Update; search_btn_Click turns it back on for the next
			// lookup.
			if(os == null)
			{
					message_lbl.Text = "The order status doesn't exist.";
					update_btn.Enabled = false;
					return;
			}

			
			populateFields(os.id,os.stage,os.dateShipped,os.dateFulfilled,os.shippingCourrierType,os.DateSuspended,os.statusNote,os.shippingNotes,os.courrierWebAddress);
		}

		private void populateFields(int id,int stage,DateTime dateShipped,DateTime dateFulfilled,int shipCourType,DateTime dateSuspended,string notes,string shippingNumber,string courrierWebAddress)
		{
			insertID_txt.Text = id.ToString();
			//handle stage type
			int i = 0;
			// Builds one radio item per stage entry, with the entry's value as text and its key as
			// value. The counter i tracks the index of the item just added. Example: with stage
			// keys 1, 2, 3 and stage 2, item index 1 is selected. This relies on the list being
			// empty beforehand.
			IDictionaryEnumerator myEnumerator2 =	OrderStatus.orderstatusStages.GetEnumerator();

			while(myEnumerator2.MoveNext()) 
			{
				statusStage_rb.Items.Add(new ListItem(myEnumerator2.Value.ToString(),myEnumerator2.Key.ToString()));
				if(stage == ((int)myEnumerator2.Key))
				{
					statusStage_rb.Items[i].Selected = true;
				}
				i++;
			}

			carrierType_txt.Text = shipCourType.ToString();
			// The raw dates are also stored in view state, so an unchanged date is saved as loaded
			// rather than re-parsed from the text box.
			dateShipped_txt.Text = UIUtil.checkDate(dateShipped);
			dateDelivered_txt.Text = UIUtil.checkDate(dateFulfilled);
			this.dateShipped = dateShipped;
			this.dateFulfilled = dateFulfilled;
			notes_txt.Text = notes;
			shippingNumber_txt.Text = shippingNumber;
			carrierWebsite_txt.Text = courrierWebAddress.ToString();
			UIUtil.readDateSuspendedCheckBox(suspended_chb,dateSuspended);
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent must run first so that the Load and click handlers are attached
			// before the base class raises Init.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.search_btn.Click += new System.EventHandler(this.search_btn_Click);
			this.updateShipped_btn.Click += new System.EventHandler(this.updateShipped_btn_Click);
			this.calendar_cal.SelectionChanged += new System.EventHandler(this.calendar_cal_SelectionChanged);
			this.updateFulfilled_btn.Click += new System.EventHandler(this.updateFulfilled_btn_Click);
			this.update_btn.Click += new System.EventHandler(this.update_btn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void updateShipped_btn_Click(object sender, System.EventArgs e)
		{
			this.calendar_cal.Visible = true;
			// The calendar is shared by both date buttons, so the button that opened it is
			// remembered for the selection handler.
			ViewState.Add("BUTTON_CLICKED","updateShipped_btn");
		}

		private void updateFulfilled_btn_Click(object sender, System.EventArgs e)
		{
			this.calendar_cal.Visible = true;
			ViewState.Add("BUTTON_CLICKED","updateFulfilled_btn");
		}
		private void calendar_cal_SelectionChanged(object sender, System.EventArgs e)
		{
			
			// Routes the picked date to the field whose button opened the calendar, then hides the
			// calendar again.
			if(ViewState["BUTTON_CLICKED"].ToString().Equals("updateFulfilled_btn"))
			{
				dateDelivered_txt.Text = this.calendar_cal.SelectedDate.ToString();
				dateFulfilled = this.calendar_cal.SelectedDate;
			}
			else if(ViewState["BUTTON_CLICKED"].ToString().Equals("updateShipped_btn"))
			{
				dateShipped_txt.Text =  this.calendar_cal.SelectedDate.ToString();
				dateShipped = this.calendar_cal.SelectedDate;
			}
			calendar_cal.Visible = false;
		}
		private void update_btn_Click(object sender, System.EventArgs e)
		{
			if(!verifyFields())
			{
				return;
			}
			// Walks the stage entries by index and takes the value of the first selected radio
			// item. If none is selected, the stage stays 0.
			int i = 0;
			int statusStage_select = 0;
			IDictionaryEnumerator myEnumerator2 = OrderStatus.orderstatusStages.GetEnumerator();
			while(myEnumerator2.MoveNext()) 
			{
				statusStage_rb.Items.Add(new ListItem(myEnumerator2.Value.ToString(),myEnumerator2.Key.ToString()));
				if(this.statusStage_rb.Items[i].Selected == true)
				{
					statusStage_select = int.Parse(this.statusStage_rb.Items[i].Value);
					break;
				}
				i++;
			}
					
						
			// The order number comes from view state, not from the text box, so it is the record
			// that was loaded.
			OrderStatus orderStat = new OrderStatus(int.Parse(ViewState["ID_ORDERSTATUS"].ToString()),statusStage_select);
			orderStat.DateSuspended = UIUtil.writeDateSuspendedCheckBox(suspended_chb);
			orderStat.shippingCourrierType = int.Parse(carrierType_txt.Text);
			orderStat.dateShipped = dateShipped;
			orderStat.dateFulfilled = dateFulfilled;
			orderStat.statusNote = notes_txt.Text;
			orderStat.shippingNotes = shippingNumber_txt.Text;
			orderStat.courrierWebAddress = carrierWebsite_txt.Text;
			orderStat = SingletonFactory.ServiceManager.orderStatusUpdate(orderStat);
			popupUtil.displayPopup(popup,"Order status was updated.");
			// After saving, the form is emptied and searching is re-enabled, ready for another
			// order number.
			clearControls();
			insertID_txt.Text = "";
			insertID_txt.Enabled = true;
			search_btn.Enabled = true;
		}

		private void search_btn_Click(object sender, System.EventArgs e)
		{
			// Clearing first empties the stage list so populateFields does not append a second set
			// of items.
			clearControls();
			message_lbl.Text = "";
			if(!verifySearchModule())
			{
				return;
			}
				
			update_btn.Enabled = true;
			ViewState.Add("ID_ORDERSTATUS",this.insertID_txt.Text);
			// int.Parse is reached only after the positive-integer check passes.
			updateControlsFromId(int.Parse(ViewState["ID_ORDERSTATUS"].ToString()));
		}
		private bool verifySearchModule()
		{
			// Registers a required positive-integer rule on the number box. Page.Validate then
			// evaluates it together with the page's other validators.
			UIValidation.IsPositiveInteger(dynaValidator,this.insertID_txt.Text,true,"Order Status Number required.");
			this.Page.Validate();
			if(Page.IsValid)
				return true;
			return false;
		}
		private bool verifyFields()
		{
			// Checks the same number box that searching does, although saving takes its order
			// number from view state.
			UIValidation.IsPositiveInteger(dynaValidator,this.insertID_txt.Text,true,"Order Status Number required.");
			this.Page.Validate();
			if(Page.IsValid)
				return true;
			return false;
		}
		private void clearControls()
		{
			//clear controls
			carrierType_txt.Text = "";
			shippingNumber_txt.Text = "";
			carrierWebsite_txt.Text = "";
			suspended_chb.Checked = false;
			notes_txt.Text = "";
			dateDelivered_txt.Text = "";
			dateShipped_txt.Text = "";
			// Emptying the list keeps the radio item indexes aligned with the stage dictionary for
			// the next populateFields call.
			statusStage_rb.Items.Clear();
			suspended_chb.Checked = false;
			suspended_chb.Text = "";
		}
	}	
}
