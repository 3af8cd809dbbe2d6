/*
 * Stores and reads shopping cart item records through named SQL texts. Each method fetches its
 * query from the shared DbXmlSqlAccess, binds values as strings on this handler's own DbAccess
 * with setParams, then executes. Writes use executeNonQuery, lookup uses executeQueryDataset and
 * rebuilds ShoppingCartItem objects, and find passes the search to FindEvaluator.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Xml;

namespace com.dravirio.ECommerceApi.DbHandler 
{
	/// <summary>
	/// Summary description for ShoppingCartItemDbHandler.
	/// </summary>
	public class ShoppingCartItemDbHandler : AbstractDbHandler
	{
		private DbXmlSqlAccess _xmlSqlAccess;
		private com.dravirio.ECommerceApi.Db.DbAccess _dbAccess;
		private string _path = ECommConstant.XMLDB_PATH;

		public ShoppingCartItemDbHandler()
		{
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess =new com.dravirio.ECommerceApi.Db.DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		/// <summary>
		/// Create a record in database 
		/// </summary>
		/// <returns>returns the object. The return object is necessary to include the new object id.</returns>
		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SHOPPINGCART_ITEM_CREATE");
			ShoppingCartItem ci = (ShoppingCartItem) obj;
			SqlCommand sqlCmd = new SqlCommand(xmlQuery);
			// Eight values are bound by position: cart id, product id, SKU, price, name and
			// quantity, then the deleted and suspended dates; numbers and dates go in as their
			// ToString text.
			_dbAccess.setParams(sqlCmd, new string[] {ci.shopCartId.ToString(), ci.prodId.ToString(),  
														ci.prodSku, ci.Price.ToString(), ci.ProductName, 
														ci.Qty.ToString(), ci.DateDeleted.ToString(), ci.DateSuspended.ToString()});
			Hashtable ht = _dbAccess.executeNonQuery();
			// Reads the generated key from the IDENTITY entry; a missing entry makes the unboxing
			// throw NullReferenceException.
			ci.id = (int) ht[ECommConstant.IDENTITY];
			return ci;
		}

		public void delete(int[] id)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SHOPPINGCART_ITEM_DELETE");
			// The query is rewritten for id.Length values so each id gets a parameter; an array of
			// three ids binds three strings.
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, id.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string xmlQuery = _xmlSqlAccess.queryWriteGet("SHOPPINGCART_ITEM_UPDATE");
			ShoppingCartItem[] cait = new ShoppingCartItem[obj.Length];
			// Runs one statement per item, in array order; an empty array executes nothing and
			// returns an empty array.
			for(int i = 0; i < cait.Length; i++)
			{
				ShoppingCartItem ci = (ShoppingCartItem) obj[i];

				// This list also has eight values, but DateDeleted is dropped and the item id
				// comes last, matching SHOPPINGCART_ITEM_UPDATE rather than the create text.
				_dbAccess.setParams(new SqlCommand(xmlQuery), new string[] {ci.shopCartId.ToString(), ci.prodId.ToString(), 
																			  ci.prodSku, ci.Price.ToString(), 
																			  ci.ProductName, ci.Qty.ToString(), 
																			  ci.DateSuspended.ToString(), ci.id.ToString()});
				_dbAccess.executeNonQuery();
				cait[i] = ci;
			}
			return cait;
		}

		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable param = new Hashtable();
			// Each type constant can name only one column; reusing a type key in Add throws
			// ArgumentException.
			param.Add(ECommConstant.INT_TYPE, "shopCartItemId");
			param.Add(ECommConstant.STRING_TYPE, "shopCartItemProductName");
			FindEvaluator findEval = new FindEvaluator(new string[] {"shopCartItemId", "shopCartItemProductName"}, "shopCartItem", param, name, findDeleted);
			return findEval.find();
		}

		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string xmlQuery = _xmlSqlAccess.queryReadGet("SHOPPINGCART_ITEM_LOOKUP");
			xmlQuery = SqlProcessor.INSqlGenerate(xmlQuery, ids.Length, true);
			_dbAccess.setParams(new SqlCommand(xmlQuery), ArrayUtils.convertToStringArray(ids));
			DataSet dSet = _dbAccess.executeQueryDataset("ShopCartItem", "shopCartItem");
			// The array is sized by the rows returned, which can be fewer than ids when some ids
			// have no row.
			ShoppingCartItem[] ci = new ShoppingCartItem[dSet.Tables["shopCartItem"].Rows.Count];
			int i = 0;
			foreach (DataRow row in dSet.Tables["shopCartItem"].Rows)
			{
				int shopCartItemId = DBUtil.intConvert(row, "shopCartItemId");
				int shopCartId = DBUtil.intConvert(row, "shopCartId");
				int prodId = DBUtil.intConvert(row, "prodId");
				string prodSku = DBUtil.stringConvert(row, "prodSku");
				float shopCartItemPrice = DBUtil.floatConvert(row, "shopCartItemPrice");
				string shopCartItemProductName = DBUtil.stringConvert(row, "shopCartItemProductName");
				int shopCartItemQty = DBUtil.intConvert(row, "shopCartItemQty");
				DateTime dateCreated = DBUtil.dateTimeConvert(row, "dateCreated");
				DateTime dateSuspended = DBUtil.dateTimeConvert(row, "dateSuspended");
				DateTime dateDeleted = DBUtil.dateTimeConvert(row, "dateDeleted");
				ShoppingCartItem c = new ShoppingCartItem(shopCartItemId, shopCartId, prodId, 
															prodSku, shopCartItemPrice, 
															shopCartItemProductName, shopCartItemQty);
				// The constructor takes no dates, so the three dates are set as properties after
				// construction.
				c.DateCreated = dateCreated;
				c.DateDeleted = dateDeleted;
				c.DateSuspended = dateSuspended;
				ci[i++] = c;
			}
			return ci;
		}
	}
}
