/*
 * Replaces placeholder tokens in page text: the PayPal business email token with the configured
 * address, and the order id token with the current request's order id, HTML-encoded.
 */
using System;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceWebApi.Util;
using System.Web;

namespace MagicShopper.libraryUtil
{
	public class VariableProcessor
	{
		/// <summary>
		/// Constant text for PayPal business email address
		/// </summary>
		public static String PAYPALBUSINESSEMAIL = "$$PAYPALBUSINESSEMAIL$$"; 

		/// <summary>
		/// Constant text for orderId
		/// </summary>
		public static String ORDERID = "$$ORDERID$$"; 

		public VariableProcessor()
		{
		}

		public static string process(string text)
		{
			text = text.Replace(PAYPALBUSINESSEMAIL, SingletonFactory.ConfigReader.payPalBusinessEmail());
			// The query string takes precedence over the session; if neither holds an order id,
			// the order id token is left in the text unchanged.
			if(HttpContext.Current.Request.QueryString[UIConstants.ORDERID] != null)
			{
				text = text.Replace(ORDERID, HttpUtility.HtmlEncode(HttpContext.Current.Request.QueryString[UIConstants.ORDERID]));
			}
			else if (HttpContext.Current.Session[UIConstants.ORDERID] != null)
			{
				text = text.Replace(ORDERID, HttpUtility.HtmlEncode((string)HttpContext.Current.Session[UIConstants.ORDERID]));
			}
			return text;
		}
	}
}
