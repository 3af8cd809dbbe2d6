/*
 * Filters product arrays, shopper records and markup before display. The two product filters copy
 * matching entries into a new array in their original order. They return null rather than an empty
 * array for null or empty input, while a non-empty input with no matches gives an empty array. The
 * shopper filters drop the shopper whose id is 1.
 */
using System;
using System.Data;
using System.Collections;
using System.Text.RegularExpressions;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Constants;

namespace MagicShopper.utility{
	public class FilterUtils{
		public FilterUtils(){

		}

		/// <summary>
		/// removeNonActiveProducts from a product list
		/// </summary>
        public static Product[] removeNonActiveProducts(Product[] products)
        {
            ArrayList arrayList = new ArrayList();

            if (products == null || products.Length == 0)
            {
                return null;
            }

            for (int i = 0; i < products.Length; i++)
            {
                if (products[i].active)
                {
                    arrayList.Add(products[i]);
                }
            }
            return (Product[])arrayList.ToArray(typeof(Product));
        }

        /// <summary>
		/// removeSuspendedProducts from a product list
		/// </summary>
        public static Product[] removeSuspendedProducts(Product[] products)
        {
            if (products == null || products.Length == 0)
            {
                return null;
            }

            ArrayList arrayList = new ArrayList();
 
            for (int i = 0; i < products.Length; i++)
            {
                if (products[i].DateSuspended == ECommConstant.UNDEFINED_DATETIME)
                {
                    arrayList.Add(products[i]);
                }
            }

            return (Product[])arrayList.ToArray(typeof(Product));
        }

		/// <summary>
		/// Strips every &lt;...&gt; tag, then all tabs, carriage returns and line feeds; for
		/// example "&lt;b&gt;a\tb&lt;/b&gt;\n" becomes "ab".
		/// </summary>
		public static string removeHtml(string html){
			Regex r = new Regex("<[^>]*>");
			html = r.Replace(html, "");

			r = new Regex("\t");
			html = r.Replace(html, "");

			r = new Regex("\r");
			html = r.Replace(html, "");

			r = new Regex("\n");
			return r.Replace(html, "");
		}

		public static Shopper removeInternalShopper(Shopper sh){
			if(sh.id == 1){
				return null;
			}
			
			return sh;
		}

		public static DataSet removeInternalShopper(DataSet ds){
			// The row is only remembered inside the loop because removing it while foreach
			// enumerates Rows would break the enumeration; if several rows have id 1, the last one
			// found is removed.
			DataRow removeSh = null;
			foreach(DataRow row in ds.Tables[0].Rows){
				int shopperId = DBUtil.intConvert(row, "shopperId");
				if(shopperId == 1){
					removeSh = row;
				}
			}

			if(removeSh != null){
				ds.Tables[0].Rows.Remove(removeSh);
			}
			return ds;
		}
	}
}
