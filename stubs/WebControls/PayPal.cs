// Stand-in for the PayPal.Web.Controls upload-cart button (third-party, served by no package
// registry). It shows a button that raises Click; after the page's Click handler has filled it,
// it posts the cart to the PayPal address named by the appSettings key "PayPalUrl".
using System;
using System.Collections;
using System.Configuration;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PayPal.Web.Controls
{
	public class CustomerInfo
	{
		public string FirstName, LastName, Address1, Address2, City, State, Zip, DayPhoneA, DayPhoneB, DayPhoneC;
	}

	public class CartItem
	{
		public string Name;
		public float Amount;
		public string ItemNumber;
		public int Quantity;
		public string Option1FieldName, Option1Values, Option2FieldName, Option2Values;

		public CartItem(string name, float amount)
		{
			Name = name;
			Amount = amount;
		}
	}

	public class UploadCompleteCartButton : WebControl, IPostBackEventHandler
	{
		public event EventHandler Click;
		public string BusinessEmail, BusinessImageUrl, NoteLabel, Custom, ReturnUrl;
		public CustomerInfo CustomerInfo;
		public ArrayList CartItems = new ArrayList();
		private bool clicked;

		public void RaisePostBackEvent(string eventArgument)
		{
			clicked = true;
			if (Click != null)
				Click(this, EventArgs.Empty);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (!clicked)
			{
				writer.Write("<input type=\"submit\" id=\"" + ClientID + "\" name=\"" + UniqueID + "\" value=\"PayPal\" />");
				return;
			}
			// The cart goes out as PayPal's cart-upload form, which the browser submits at once.
			writer.Write("</form><form id=\"" + ClientID + "\" method=\"post\" action=\""
				+ HttpUtility.HtmlAttributeEncode(ConfigurationManager.AppSettings["PayPalUrl"]) + "\">");
			field(writer, "cmd", "_cart");
			field(writer, "upload", "1");
			field(writer, "business", BusinessEmail);
			field(writer, "image_url", BusinessImageUrl);
			field(writer, "cn", NoteLabel);
			field(writer, "custom", Custom);
			field(writer, "return", ReturnUrl);
			if (CustomerInfo != null)
			{
				field(writer, "first_name", CustomerInfo.FirstName);
				field(writer, "last_name", CustomerInfo.LastName);
				field(writer, "address1", CustomerInfo.Address1);
				field(writer, "address2", CustomerInfo.Address2);
				field(writer, "city", CustomerInfo.City);
				field(writer, "state", CustomerInfo.State);
				field(writer, "zip", CustomerInfo.Zip);
				field(writer, "day_phone_a", CustomerInfo.DayPhoneA);
				field(writer, "day_phone_b", CustomerInfo.DayPhoneB);
				field(writer, "day_phone_c", CustomerInfo.DayPhoneC);
			}
			for (int i = 0; i < CartItems.Count; i++)
			{
				CartItem item = (CartItem)CartItems[i];
				string n = "_" + (i + 1);
				field(writer, "item_name" + n, item.Name);
				field(writer, "amount" + n, item.Amount.ToString(CultureInfo.InvariantCulture));
				field(writer, "quantity" + n, item.Quantity.ToString());
				field(writer, "item_number" + n, item.ItemNumber);
				field(writer, "on0" + n, item.Option1FieldName);
				field(writer, "os0" + n, item.Option1Values);
				field(writer, "on1" + n, item.Option2FieldName);
				field(writer, "os1" + n, item.Option2Values);
			}
			writer.Write("</form><script type=\"text/javascript\">document.getElementById('" + ClientID + "').submit();</script><form>");
		}

		private static void field(HtmlTextWriter writer, string name, string value)
		{
			if (value != null)
				writer.Write("<input type=\"hidden\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\" />");
		}
	}
}
