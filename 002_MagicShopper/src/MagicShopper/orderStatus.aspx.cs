/*
 * Lets a signed-in shopper look up one of their orders by number and see its current stage.
 * Page_Load checks the user and hides the info panel on every request. Button1_Click runs after
 * it: it validates the number, loads the order through the shared ServiceManager, rejects orders
 * belonging to other shoppers and fetches the order's status. populateFields then fills the labels
 * and shows or hides the shipping details according to the stage, using the static name tables on
 * OrderStatus.
 */
namespace MagicShopper
{
	using System;
	using System.Web;
	using System.Collections;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using com.dravirio.ui.error;
	using com.dravirio.ECommerceApi;
	using com.dravirio.ECommerceApi.Constants;
	using com.dravirio.ECommerceApi.Basic;
	using com.dravirio.ECommerceApi.Builder;
	using com.dravirio.ECommerceWebApi.Util;
	using MagicShopper.utility;
	using Maverick.Crazy.Web.Controls;

	/// <summary>
	/// Summary description for orderStatus.
	/// </summary>
	public class orderStatus : ErrorHandler
	{
		#region FIELDS
   
		protected Maverick.Crazy.Web.Controls.DynaValidator dynaValidator;
		protected System.Web.UI.WebControls.TextBox orderNumber_txt;
		protected System.Web.UI.WebControls.Label message_lbl;
		protected System.Web.UI.WebControls.Label orderStatusNote_lbl;
		protected System.Web.UI.WebControls.Label shippingNumber_lbl;
		protected System.Web.UI.WebControls.Label carrierType_lbl;
		protected System.Web.UI.WebControls.Label orderStatusStage_lbl;
		protected System.Web.UI.WebControls.Label orderNumber_lbl;
		protected System.Web.UI.WebControls.Label date_lbl;
		protected System.Web.UI.WebControls.Label trackingNumber_lbl;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected System.Web.UI.WebControls.Label additionalNote_lbl;
		protected System.Web.UI.WebControls.Label date1_lbl;
		protected System.Web.UI.WebControls.Label CarrierName1_lbl;
		/// <summary>
		/// Container for the status details; it is hidden on each load and made visible only by
		/// populateFields.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl info;
		#endregion

		#region PAGE EVENT
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Called before anything else, so the user check happens on every request, postbacks
			// included.
			AdminContext.checkIfValidUser(Shopper.SHOPPER_INT,Response,Session,"orderStatus");
			if(!Page.IsPostBack)
			{
				SessionManager.sessionGarbageCollect();
			}
			info.Visible=false;

		}
		#endregion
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region CONTROL EVENTS
		private void Button1_Click(object sender, System.EventArgs e)
		{
			message_lbl.Text ="";
			// Validation runs before parsing; if the page is invalid, nothing is looked up.
			bool valid = verifyFields();
			if (!valid)
				return;
			ServiceManager mgr = SingletonFactory.ServiceManager;
			Order order = mgr.orderLookup(System.Int32.Parse(orderNumber_txt.Text));
			if(order==null)
			{
				info.Visible=false;
				message_lbl.Text = "Order # "+ orderNumber_txt.Text +" does not exist.";
				return;
			}
			// The order is shown only when its shopperId matches the shopper id held in session,
			// so an existing order from another account gets a message instead of its details.
			int shopperId = (int)SessionManager.get(ECommConstant.CURRENTSHOPPER);
			if(order.shopperId != shopperId)
			{
				message_lbl.Text = "Order doesn't exist in your account.";
				return;
			}
			OrderStatus orderStatus = mgr.orderStatusLookup(order.orderStatusId);
			if(orderStatus==null)
			{
				message_lbl.Text = "Order Status is not available right now. Please try later.";
				return;
			}
			populateFields(orderStatus,order.paymentType);
			
		}
		private void populateFields(OrderStatus o,int payType) 
		{
			info.Visible=true;
			// Scans the carrier table for the first key equal to the courier type. Keys are cast
			// to int, and if none matches, the label keeps its previous text.
			IDictionaryEnumerator cname = OrderStatus.carrierNames.GetEnumerator();
			while(cname.MoveNext())
			{
				if(o.shippingCourrierType == (int)cname.Key)
				{
					carrierType_lbl.Text = cname.Value.ToString();
					break;
				}
			}
			if(o.statusNote == null)
				orderStatusNote_lbl.Text ="";
			else
				orderStatusNote_lbl.Text = o.statusNote;
			
			// For the matching key, the three pre-shipment stages hide the shipping labels, while
			// any other stage shows them. Only shipped and delivered fill them, with dateShipped
			// or dateFulfilled respectively.
			IDictionaryEnumerator stage = OrderStatus.orderstatusStages.GetEnumerator();
			while(stage.MoveNext())
			{
				if(o.stage == (int)stage.Key)
				{
					if((stage.Value.ToString().Equals(ECommConstant.PAYMENT_UNVERIFIED)) || (stage.Value.ToString().Equals(ECommConstant.PAYMENT_VERIFIED))|| (stage.Value.ToString().Equals(ECommConstant.ORDER_PACKED)) )
					{
						hideControls();
						orderStatusStage_lbl.Text = stage.Value.ToString();
						// A null note hides the label here, after the earlier assignment left it
						// empty.
						if(o.statusNote == null)
							orderStatusNote_lbl.Visible =false;
						else
							orderStatusNote_lbl.Text = o.statusNote;
						
					}
					else
					{
						if(stage.Value.ToString().Equals(ECommConstant.ORDER_SHIPPED))
						{
							orderNumber_lbl.Text = orderNumber_txt.Text;
							orderStatusStage_lbl.Text =stage.Value.ToString();
							shippingNumber_lbl.Text = o.shippingNotes;
							date_lbl.Text = o.dateShipped.ToShortDateString();
						
						}

						else if(stage.Value.ToString().Equals(ECommConstant.ORDER_DELIVERED))
						{
							orderNumber_lbl.Text = orderNumber_txt.Text;
							orderStatusStage_lbl.Text =stage.Value.ToString();
							shippingNumber_lbl.Text = o.shippingNotes;
							date_lbl.Text = o.dateFulfilled.ToShortDateString();
						
						}

 						showControls();				
					}

				}
			}
		}
		private bool verifyFields()
		{
			// Registers the required and numeric checks on dynaValidator for orderNumber_txt;
			// Page.Validate then evaluates all validators, and IsValid reports the combined
			// result.
			UIValidation.IsRequiredNumeric(dynaValidator,orderNumber_txt.Text,true,orderNumber_txt,"Order Number required.","Order must be numeric");
			Page.Validate();
			if(Page.IsValid)
			{
				return true;
			}
			return false;
		}
		
		private void populatePaymentType(int type)
		{
			Hashtable ht = Payment.paymentType;
			IDictionaryEnumerator enumerator = ht.GetEnumerator();
			while(enumerator.MoveNext())
			{
				if(enumerator.Key.Equals(type.ToString()))
				{
					
				}
			}
		}
		/// <summary>
		/// Hides both labels when the date equals ECommConstant.UNDEFINED_DATETIME.
		/// </summary>
		private void hideDBNullDatetime(DateTime date,Label label1, Label label2) 
		{
			if(date == ECommConstant.UNDEFINED_DATETIME)
			{
				label1.Visible=false;
				label2.Visible = false;
			}
		}
		/// <summary>
		/// hideControls and showControls toggle the same five labels, so any label added to the
		/// shipping details must go in both.
		/// </summary>
		private void hideControls() 
		{
			date1_lbl.Visible=false;
			date_lbl.Visible=false;
			trackingNumber_lbl.Visible=false;
			shippingNumber_lbl.Visible=false;
			carrierType_lbl.Visible = false;
		}
		private void showControls() 
		{
			date1_lbl.Visible=true;
			date_lbl.Visible=true;
			trackingNumber_lbl.Visible=true;
			shippingNumber_lbl.Visible=true;
			carrierType_lbl.Visible = true;
		}
		#endregion
	}
}
