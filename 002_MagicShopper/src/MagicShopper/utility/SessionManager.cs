/*
 * Wraps the current HTTP session and keeps, under UIConstants.SESSIONREMOVELIST, a list of keys
 * marked for bulk removal. add stores a value and, when garbageCollect is true, records its key.
 * remove drops both the value and its key, and sessionGarbageCollect removes every recorded key
 * from the session and empties the list.
 */
using System;
using System.Collections;
using System.Web;

using com.dravirio.ECommerceWebApi.Util;

namespace MagicShopper.utility{
	public class SessionManager{
		public SessionManager(){}

		public static void add(String key, Object obj, bool garbageCollect){
			HttpContext.Current.Session.Add(key, obj);

			ArrayList removalList = null;
			if((ArrayList)HttpContext.Current.Session[UIConstants.SESSIONREMOVELIST] != null){
				removalList = (ArrayList)HttpContext.Current.Session[UIConstants.SESSIONREMOVELIST];
			}
			else{
				removalList = new ArrayList();
			}

			if(garbageCollect){
				removalList.Add(key);
			}
			HttpContext.Current.Session.Add(UIConstants.SESSIONREMOVELIST, removalList);
		}
		
		public static Object get(String key){
			return HttpContext.Current.Session[key];
		}

		public static void remove(String key){
			HttpContext.Current.Session.Remove(key);

			ArrayList removalList = null;
			if((ArrayList)HttpContext.Current.Session[UIConstants.SESSIONREMOVELIST] != null){
				removalList = (ArrayList)HttpContext.Current.Session[UIConstants.SESSIONREMOVELIST];
				
				if(removalList.Contains(key)){
					removalList.Remove(key);
				}
			}

			HttpContext.Current.Session.Add(UIConstants.SESSIONREMOVELIST, removalList);
		}

		public static void sessionGarbageCollect(){
			ArrayList removalList = null;

			if((ArrayList)HttpContext.Current.Session[UIConstants.SESSIONREMOVELIST] != null){
				removalList = (ArrayList)HttpContext.Current.Session[UIConstants.SESSIONREMOVELIST];
				// Each pass removes one list entry by value, so the list ends empty even when a
				// key was recorded twice; for [a, b, a] it goes to [b, a], then [b], then [].
				for(int i = removalList.Count - 1; i >= 0; i--){
					HttpContext.Current.Session.Remove((string)removalList[i]);
					removalList.Remove((string)removalList[i]);
				}

				HttpContext.Current.Session.Add(UIConstants.SESSIONREMOVELIST, removalList);
			}
		}

		public static void clear(){
			HttpContext.Current.Session.Clear();
		}
	}
}
