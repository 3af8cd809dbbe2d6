/*
 * Keeps the logged-in shopper and admin ids as session entries through SessionManager, and answers
 * login checks by whether those entries exist. Logging a shopper in also looks the shopper up and
 * sets today's date on it. It then hands any cart already in the session to that shopper, so a
 * cart filled before login follows the shopper. checkIfValidUser ties the checks to page access by
 * redirecting to login.aspx, and a separate admin login writes the id into a one-hour cookie
 * instead of the session.
 */
using System;
using System.Web;
using System.Web.SessionState;

using com.dravirio.ECommerceWebApi.Util;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Builder;


namespace MagicShopper.utility{
	public class AdminContext{

		public AdminContext () 
		{
		}

		//Shopper Init
		public static void loginShopper (int shopperId){
			if(shopperId == UIConstants.UNLOGGED_SHOPPER){
				return;
			}
			
            ServiceManager serviceManager = SingletonFactory.ServiceManager;
			// Stored with garbageCollect false, so SessionManager.sessionGarbageCollect leaves the
			// login in place.
			SessionManager.add(ECommConstant.CURRENTSHOPPER, shopperId, false);
			Shopper shopper = serviceManager.shopperLookup(shopperId);
			shopper.shopperDateEnter = DateTime.Today.ToLocalTime();
			
			object shopCardId = SessionManager.get(ECommConstant.CURRENTSHOPCART);
			ShopCart shopCart = null;
			int cartId = ECommConstant.UNDEFINED_INT;
			if(shopCardId != null){
				// The cart id is parsed from its text form, so this works whether the session
				// holds an int or a string; an id that finds no cart is skipped.
				cartId = int.Parse(shopCardId.ToString());
				shopCart = serviceManager.shopCartLookup(cartId);
				if(shopCart != null){
					shopCart.shopperId = shopper.id;
					serviceManager.shopCartUpdate(shopCart);
				}
			}
		}

		public static bool isShopperLoggedIn(){
			object loggedin = SessionManager.get(ECommConstant.CURRENTSHOPPER);
			if(loggedin != null){
				return true;
			}

			return false;
		}
		
		public static int loggedInShopperId(){
			// Unboxing a missing session value throws, so callers must check isShopperLoggedIn
			// first.
			int shopperId = (int)SessionManager.get(ECommConstant.CURRENTSHOPPER);
			
			return shopperId;
		}

		public static bool logoutShopper(){
			SessionManager.remove(ECommConstant.CURRENTSHOPPER);
			return true;
		}

		public static void loginAdmin( int adminId){
			SessionManager.add(ECommConstant.CURRENTADMIN, adminId, false);
		}

		public static bool isAdminLoggedIn(){
			object loggedin = SessionManager.get(ECommConstant.CURRENTADMIN);
			if(loggedin != null){
				return true;
			}

			return false;
		}
		
		public static int loggedInAdminId(){
			int adminId = (int)SessionManager.get(ECommConstant.CURRENTADMIN);
			
			return adminId;
		}

		public static bool logoutAdmin(HttpSessionState sessionState){
			HttpContext.Current.Response.Cookies.Remove(ECommConstant.MAGICSHOPPER);
			SessionManager.remove(ECommConstant.CURRENTADMIN);

			return true;
		}

		/// <summary>
		/// Response.Redirect with only a URL ends the response, so false comes back only for a
		/// userType that is neither admin nor shopper; a logged-out admin is sent to
		/// login.aspx?redirect= followed by fwdStr.
		/// </summary>
		public static bool checkIfValidUser(int userType, HttpResponse response, HttpSessionState sessionState, string fwdStr){

			if(userType == AbstractPrimaryObject.ADMIN_INT){
				if(isAdminLoggedIn()){
					return true;
				}

				response.Redirect("login.aspx?redirect=" + fwdStr);
			}
			else if(userType == AbstractPrimaryObject.SHOPPER_INT){
				if(isShopperLoggedIn()){
					return true;
				}

				response.Redirect("login.aspx?redirect=" + fwdStr);
			}

			return false;
		}

		private static bool isAdminLoggedInCookie(){
			object loggedin = HttpContext.Current.Response.Cookies.Get(ECommConstant.MAGICSHOPPER);
			if(loggedin != null){
				return true;
			}

			return false;
		}

		public static void loginAdminWithCookie( int adminId){
			HttpCookie cookie = new HttpCookie(ECommConstant.MAGICSHOPPER);
			cookie.Values.Add(ECommConstant.CURRENTADMIN, adminId.ToString());
			cookie.Expires = DateTime.Now.AddHours(1);	// a hour of life
			HttpContext.Current.Response.SetCookie(cookie);
			HttpContext.Current.Response.Cookies.Add(cookie);
		}

	}
}
