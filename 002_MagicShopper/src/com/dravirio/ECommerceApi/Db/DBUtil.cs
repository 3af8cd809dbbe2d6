/*
 * Reads one column of a DataRow as a typed value, returning the matching ECommConstant UNDEFINED
 * sentinel when the cell is DBNull, so callers test for that sentinel instead of null.
 */
namespace com.dravirio.ECommerceApi.Db
{
	using System;
	using System.Data;
	using com.dravirio.ECommerceApi.Constants;
	
	public class DBUtil
	{
		public DBUtil()
		{
		}

		public static DateTime dateTimeConvert(DataRow row, string columnName)
		{
			DateTime date;
			
			date = ECommConstant.UNDEFINED_DATETIME;
			
			// A column name absent from the row's table makes the indexer throw ArgumentException
			// rather than return the sentinel.
			if(row[columnName] != System.DBNull.Value)
			{
				date = Convert.ToDateTime(row[columnName]);
			}
			
			return date;
		}
		
		public static int intConvert(DataRow row, string columnName)
		{
			int retVal;
			
			retVal = ECommConstant.UNDEFINED_INT;
			
			if(row[columnName] != DBNull.Value)
			{
				retVal = Convert.ToInt32(row[columnName]);
			}
			
			return retVal;
		}
		
		public static string stringConvert(DataRow row, string columnName)
		{
			string retVal;
			
			retVal = ECommConstant.UNDEFINED_STRING;
			
			if(row[columnName] != DBNull.Value)
			{
				retVal = row[columnName].ToString();
			}
			
			return retVal;
		}
		
		public static float floatConvert(DataRow row, string columnName)
		{
			float retVal;
			
			retVal = ECommConstant.UNDEFINED_FLOAT;
			
			if(row[columnName] != DBNull.Value)
			{
				// Goes through double and narrows, so digits beyond float precision are lost.
				retVal = (float)Convert.ToDouble(row[columnName]);
			}
			
			return retVal;
		}
		
		public static bool booleanConvert(DataRow row, string columnName)
		{
			bool retVal;
			
			// A null boolean reads as false; there is no sentinel for this type.
			retVal = false;
			
			if(row[columnName] != DBNull.Value)
			{
				retVal = Convert.ToBoolean(row[columnName]);
			}
			
			return retVal;
		}
				
	}
}
