/*
 * Persists shopping carts, including the shopper, quantity, money amounts, shipping type and tax,
 * through named SQL texts from the shared XML query store. Values are turned into strings and
 * bound positionally on a DbAccess owned by this handler. create inserts a cart and copies the
 * returned identity onto it. update writes each cart with its own statement and id. lookup reads
 * the rows back through the DBUtil converters into ShopCart objects, and find hands a column
 * description to FindEvaluator.
 */
using System;
//db
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using com.dravirio.ECommerceApi.Util;
//builder
using com.dravirio.ECommerceApi.Builder;
//exception
//constant
using com.dravirio.ECommerceApi.Constants;
//logger
//DbAccess
using com.dravirio.ECommerceApi.Db;
//basic
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler
{
	/// <summary>
	/// Summary description for ShopCartDbHandler.
	/// </summary>
	public class ShopCartDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess ;
		private DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;

		public ShopCartDbHandler()
		{
			// Every handler shares the singleton query store but builds its own DbAccess from the
			// configured connection string.
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess = new DbAccess(
				SingletonFactory.ConfigReader.dbStrGet());
		}

		public AbstractPrimaryObject create(
			AbstractPrimaryObject obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"SHOPCART_CREATE");
			ShopCart shopCartObj = (ShopCart) obj;
			// There are nine positional values: shopper id, quantity, subtotal, total, shipping,
			// ship type, tax, DateDeleted, DateSuspended. The numbers and dates are formatted with
			// the current culture, so their text must be readable by the database in that form.
			_dbAccess.setParams(new
				System.Data.SqlClient.SqlCommand(queryStr),
				new string[]{ shopCartObj.shopperId.ToString(), 
								 shopCartObj.Qty.ToString(),
								 shopCartObj.Subtotal.ToString(),
								 shopCartObj.Total.ToString(),	
								 shopCartObj.Shipping.ToString(),
								 shopCartObj.shipType.ToString(), 															
								 shopCartObj.Tax.ToString(),
								 shopCartObj.DateDeleted.ToString(),     
								 shopCartObj.DateSuspended.ToString()});
			Hashtable outputValue = _dbAccess.executeNonQuery();
			// Unboxing throws if the insert returned no identity entry, so a returned cart always
			// carries its new id.
			shopCartObj.id = (int) outputValue[ECommConstant.IDENTITY];

			return shopCartObj;
		}

		public void delete(int[] id)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"SHOPCART_DELETE");
			// The id array both sizes the query and becomes its parameter list, so the two counts
			// always match.
			queryStr  = SqlProcessor.INSqlGenerate(
				queryStr,id.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(
			AbstractPrimaryObject[] obj)
		{
			string queryStr = _xmlSqlAccess.queryWriteGet(
				"SHOPCART_UPDATE");
			ShopCart[] resultObj = new ShopCart[obj.Length];
			
			for(int i=0;i<obj.Length;i++)
			{
				ShopCart shopCartObj = (ShopCart) obj[i];
					// The list is the same as in create but without DateDeleted, with the cart id
					// appended last.
					_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(
						queryStr),
						new string[]{ shopCartObj.shopperId.ToString(), 
										 shopCartObj.Qty.ToString(),
										 shopCartObj.Subtotal.ToString(),
										 shopCartObj.Total.ToString(),	
										 shopCartObj.Shipping.ToString(),
										 shopCartObj.shipType.ToString(), 														
										 shopCartObj.Tax.ToString(),
										 shopCartObj.DateSuspended.ToString(),  
										 shopCartObj.id.ToString()});
					_dbAccess.executeNonQuery();
					
					// The returned element is the input object itself, cast again, not a copy.
					resultObj[i] = (ShopCart) obj[i];
			}
			return resultObj;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable hash = new Hashtable();
			hash.Add(ECommConstant.INT_TYPE, 
				"shopCartId");
			hash.Add(ECommConstant.UNDEFINED_DATETIME, 
				"dateCreated");

			// shopCartId and dateCreated are listed as the searchable columns.
			FindEvaluator findEvaluator = new FindEvaluator(
				new string[]{"shopCartId","dateCreated"},"shopCart",hash,name, findDeleted);
			return findEvaluator.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string queryStr = _xmlSqlAccess.queryReadGet("SHOPCART_LOOKUP");
			queryStr  = SqlProcessor.INSqlGenerate(queryStr,ids.Length,true);
			
			_dbAccess.setParams(new System.Data.SqlClient.SqlCommand(queryStr),
				ArrayUtils.convertToStringArray(ids));

			DataSet lookupDataset = _dbAccess.executeQueryDataset("ShopCart", "shopCart");

			// The array length comes from the row count, and the array is filled in the order the
			// rows arrive.
			ShopCart[] shopCart = new ShopCart[
				lookupDataset.Tables["shopCart"].Rows.Count];
			int j=0;

			foreach(DataRow rw in lookupDataset.Tables["shopCart"].Rows)
			{
				int shopCartIdDb = DBUtil.intConvert(
					rw,"shopCartId");
				int shopperIdDb = DBUtil.intConvert(
					rw,"shopperId");
				int shopCartQtyDb = DBUtil.intConvert(
					rw,"shopCartQty");
				// The money columns are read as float, matching the float parameters of the
				// ShopCart constructor.
				float shopCartSubtotalDb = DBUtil.floatConvert(
					rw,"shopCartSubtotal");
				float shopCartTotalDb = DBUtil.floatConvert(
					rw,"shopCartTotal");
				float shopCartShippingDb = DBUtil.floatConvert(
					rw,"shopCartShipping");
				int shopCartShipTypeDb = DBUtil.intConvert(
					rw,"shopCartShipType");
				float shopCartTaxDb = DBUtil.floatConvert(
					rw,"shopCartTax");
				DateTime dateCreatedDb = DBUtil.dateTimeConvert(
					rw,"dateCreated");
				DateTime dateSuspendedDb = DBUtil.dateTimeConvert(
					rw,"dateSuspended");
				DateTime dateDeletedDb = DBUtil.dateTimeConvert(
					rw,"dateDeleted");
				// This constructor takes dateDeleted before dateSuspended, the reverse of the
				// order used for PropertyName and PropertyValue, so the arguments must stay in
				// this order.
				ShopCart shopCartTemp = new ShopCart(
					shopCartIdDb, 
					shopperIdDb, 
					shopCartQtyDb, 
					shopCartSubtotalDb, 
					shopCartTotalDb, 
					shopCartShippingDb, 
					shopCartShipTypeDb, 
					shopCartTaxDb,  
					dateCreatedDb, 					
					dateDeletedDb, 
					dateSuspendedDb);
						
				shopCart[j++] = shopCartTemp;
			}
			return shopCart;
		}
	}
}
