/*
 * Names for request fields, session entries and popup settings used by the web pages. They are
 * public static fields, not const, so they can be reassigned at runtime, and every later reader
 * sees the new value.
 */
using System;

using com.dravirio.ECommerceApi.Constants;

namespace com.dravirio.ECommerceWebApi.Util {
	public class UIConstants {

		public static int POPUPCLOSETIME = 5000;			// 3 to 6 seconds are good
		public static String POPUPTITLE = "Event Notification";
		public static string SESSIONREMOVELIST = "SESSION_REMOVE_LIST";
		public static string THUMBNAILFILENAME = "_thumb";
		public static string MENUFILENAME = "menu.inc";
		public static string PRODUCTID = "productId";
		public static int UNLOGGED_SHOPPER = 1;
		
		// General request field
		public static string REDIRECT = "redirect";
		public static string SEARCHPAGENUMBER = "searchPageNumber";
		public static string SEARCHTOTALPAGES = "searchTotalPages";
		public static string ORDERID = "orderId";

	}
}
