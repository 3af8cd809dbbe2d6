/*
 * Removes the warranty entry from a drop-down list, matching item values against WARRANTY_ID, or
 * from the first table of a DataSet, matching catId against ECommConstant.WARRANTYCATEGORYID; both
 * overloads edit the argument in place and return it.
 */
using System;
using System.Data;

using System.Web.UI.WebControls;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Constants;

namespace MagicShopper.libraryUtil
{
	public class WarrantyUtil
	{
		public static String WARRANTY_ID = "6";

		public WarrantyUtil()
		{
		}

		#region DropDown List
		public static DropDownList removeWarranty(DropDownList list)
		{
			ListItem matchItem = null;
			// Only the last match is kept, so at most one item is removed, and the removal waits
			// until enumeration has finished.
			foreach (ListItem item in list.Items)
			{
				if (item.Value.ToUpper().Equals(WarrantyUtil.WARRANTY_ID))
				{
					matchItem = item;
				}
			}

			if (matchItem!=null)
			{
				list.Items.Remove(matchItem);
			}

			return list;
		}
		#endregion

		#region Dataset
		public static DataSet removeWarranty(DataSet ds)
		{
			DataRow removeRow = null;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				int val = DBUtil.intConvert(row, "catId");
				if (val == ECommConstant.WARRANTYCATEGORYID)
				{
					removeRow = row;
				}
			}

			if (removeRow!=null)
			{
				ds.Tables[0].Rows.Remove(removeRow);
			}

			return ds;
		}
		#endregion
	}
}
