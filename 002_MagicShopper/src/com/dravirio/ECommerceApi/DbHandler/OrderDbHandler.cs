using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Xml;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.DbHandler
{
	/// <summary>
	/// Summary description for OrderDbHandler.
	/// </summary>
	public class OrderDbHandler:AbstractDbHandler
	{
		/// <summary>
		/// access to the xml stored queries
		/// </summary>
		private DbXmlSqlAccess _xmlSqlAccess;

		/// <summary>
		/// database access
		/// </summary>
		private DbAccess _dbAccess;

		/// <summary>
		/// class constructor
		/// </summary>
		public OrderDbHandler()
		{
			// Each handler builds its own DbAccess from the configured connection string, while
			// the stored query text comes from a shared factory instance.
			_xmlSqlAccess = SingletonFactory.DbXmlSqlAccess;
			_dbAccess     = new DbAccess(SingletonFactory.ConfigReader.dbStrGet());
		}

		/// <summary>
		/// create a new primary object and add it to the database.
		/// </summary>
		/// <param name="obj">the product object that is to be created.</param>
		/// <returns>the primary object created.</returns>
		public AbstractPrimaryObject create(AbstractPrimaryObject obj)
		{
			string query = _xmlSqlAccess.queryWriteGet("ORDERED_CREATE");
			Order order  = (Order) obj;

			// Values are bound positionally as strings, so this order must match the parameter
			// order of the ORDERED_CREATE query exactly; moving one field shifts every later value
			// into the wrong column.
			_dbAccess.setParams(new SqlCommand(query),
				order.shopperId.ToString(),
				order.shopCartId.ToString(),
				order.orderStatusId.ToString(),
				order.paymentType.ToString(),
				order.paymentStatus.ToString(),
				order.orderShipFName,
				order.orderShipLName,
				order.shipInfo.address1,
				order.shipInfo.address2,
				order.shipInfo.city,
				order.shipInfo.state,
				order.shipInfo.zip,
				order.shipInfo.province,
				order.shipInfo.country,
				order.orderShipPhone,
				order.orderShipFax,
				order.orderShipEmail,
				order.orderBillFName,
				order.orderBillLName,
				order.billInfo.address1,
				order.billInfo.address2,
				order.billInfo.city,
				order.billInfo.state,
				order.billInfo.zip,
				order.billInfo.province,
				order.billInfo.country,
				order.orderBillPhone,
				order.orderBillFax,
				order.orderBillEmail,
				order.orderNote);
			Hashtable result = _dbAccess.executeNonQuery();
			// The new identity is read back from the executeNonQuery result and written onto the
			// passed object, so the caller's order and the returned order are the same instance.
			order.id        = (int)result[ECommConstant.IDENTITY];

			return order;
		}


		/// <summary>
		/// delete a primary object reference in the database given the id.
		/// </summary>
		/// <param name="id">the id of the primary object that is to be deleted.</param>
		public void delete(int[] id)
		{
			string query = _xmlSqlAccess.queryWriteGet("ORDERED_DELETE");
			// The delete query is expanded with one placeholder per id, so for ids {4, 9, 12} it
			// gets three bound parameters in its IN list.
			query        = SqlProcessor.INSqlGenerate(query, id.Length, true);

			// The ids are bound as strings in array order, matching the placeholders generated
			// just above.
			_dbAccess.setParams(new SqlCommand(query), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		/// <summary>
		/// save the changes made to the primary object passed. the changes made must be in the database before the passed object
		/// is save. if it is not the method will throw a db exception.
		/// </summary>
		/// <param name="obj">a primary object that is to be saved into the database, must be an instance of orderp.</param>
		/// <returns>an orderp object if it is save successfully.</returns>
		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string query           = _xmlSqlAccess.queryWriteGet("ORDERED_UPDATE");
			Order[] orders = new Order[obj.Length];

			// The loop runs over obj.Length; an empty array runs no query and returns an empty
			// array.
			for(int i = 0; i < orders.Length; i++)
			{
				Order order  = (Order) obj[i];
				// The update binds DateSuspended and then the id last, so the ORDERED_UPDATE query
				// must take its parameters in this order with the id for its WHERE clause at the
				// end.
				_dbAccess.setParams(new SqlCommand(query),
					order.shopperId.ToString(),
					order.shopCartId.ToString(),
					order.orderStatusId.ToString(),
					order.paymentType.ToString(),
					order.paymentStatus.ToString(),
					order.orderShipFName,
					order.orderShipLName,
					order.shipInfo.address1,
					order.shipInfo.address2,
					order.shipInfo.city,
					order.shipInfo.state,
					order.shipInfo.zip,
					order.shipInfo.province,
					order.shipInfo.country,
					order.orderShipPhone,
					order.orderShipFax,
					order.orderShipEmail,
					order.orderBillFName,
					order.orderBillLName,
					order.billInfo.address1,
					order.billInfo.address2,
					order.billInfo.city,
					order.billInfo.state,
					order.billInfo.zip,
					order.billInfo.province,
					order.billInfo.country,
					order.orderBillPhone,
					order.orderBillFax,
					order.orderBillEmail,
					order.DateSuspended.ToString(),
					order.orderNote,
					order.id.ToString());
				// Each order is written by its own call with no shared transaction in this method,
				// so a failure part way leaves the earlier orders already updated.
				_dbAccess.executeNonQuery();
				orders[i] = order;
			}

			return orders;
		}

		/// <summary>
		/// search for the list of primary objects with a matching key word. a key word may match
		/// on any of the list of columns specified for a primary object. e.g user object may
		/// match on user id or user loginname.
		/// </summary>
		/// <param name="name">the name to search for</param>
		/// <param name="bool">specify whether or not to include deleted records in the result.</param>
		/// <returns>an array of primary objects matching the specified name, an empty array if there is no match.</returns>
		public FindResultBuilder find(string name, bool findDeleted)
		{
			// The keys map a value type to the column searched for that type: numeric input can
			// match orderId, text can match the billing first name.
			Hashtable types = new Hashtable();
			types.Add(ECommConstant.INT_TYPE, "orderId");
			types.Add(ECommConstant.STRING_TYPE, "orderBillFN");

			FindEvaluator evaluator = new FindEvaluator(new string[] {"orderId", "orderBillFN"}, "ordered", types, name, findDeleted);

			return evaluator.find();
		}

		/// <summary>
		/// find the list of primary objects matching the specified ids.
		/// </summary>
		/// <param name="id">the ids to match with.</param>
		/// <returns>an array of primary objects matching the specified ids, an empty array if there is no match.</returns>
		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string query   = _xmlSqlAccess.queryReadGet(ECommConstant.ORDER_LOOKUP);
			// One placeholder is generated per id, as in delete.
			query          = SqlProcessor.INSqlGenerate(query, ids.Length, true);

			_dbAccess.setParams(new SqlCommand(query), ArrayUtils.convertToStringArray(ids));
			DataSet data   = _dbAccess.executeQueryDataset("Order", "order");
			// The array is sized from the returned row count, so ids with no matching row just
			// leave the result shorter than the input.
			Order[] orders = new Order[data.Tables["order"].Rows.Count];

			int count = 0;
			foreach (DataRow dataRow in data.Tables["order"].Rows)
			{
				int orderId               = DBUtil.intConvert(dataRow, "orderId");
				int shopperId             = DBUtil.intConvert(dataRow, "shopperId");
				int shopCartId            = DBUtil.intConvert(dataRow, "shopCartId");
				int orderStatusId         = DBUtil.intConvert(dataRow, "orderStatusId");
				int paymentType           = DBUtil.intConvert(dataRow, "orderpayType");
				int paymentStatus         = DBUtil.intConvert(dataRow, "orderpayStatus");
				String orderShipFName     = DBUtil.stringConvert(dataRow, "orderShipFN");
				String orderShipLName     = DBUtil.stringConvert(dataRow, "orderShipLN");
				String orderShipAdd1      = DBUtil.stringConvert(dataRow, "orderShipAdd1");
				String orderShipAdd2      = DBUtil.stringConvert(dataRow, "orderShipAdd2");
				String orderShipCity      = DBUtil.stringConvert(dataRow, "orderShipCity");
				String orderShipState     = DBUtil.stringConvert(dataRow, "orderShipState");
				String orderShipZip       = DBUtil.stringConvert(dataRow, "orderShipZip");
				String orderShipProvince  = DBUtil.stringConvert(dataRow, "orderShipProvince");
				String orderShipCountry   = DBUtil.stringConvert(dataRow, "orderShipCountry");
				String orderShipPhone     = DBUtil.stringConvert(dataRow, "orderShipPhone");
				String orderShipFax       = DBUtil.stringConvert(dataRow, "orderShipFax");
				String orderShipEmail     = DBUtil.stringConvert(dataRow, "orderShipEmail");
				String orderBillFName     = DBUtil.stringConvert(dataRow, "orderBillFN");
				String orderBillLName     = DBUtil.stringConvert(dataRow, "orderBillLN");
				String orderBillAdd1      = DBUtil.stringConvert(dataRow, "orderBillAdd1");
				String orderBillAdd2      = DBUtil.stringConvert(dataRow, "orderBillAdd2");
				String orderBillCity      = DBUtil.stringConvert(dataRow, "orderBillCity");
				String orderBillState     = DBUtil.stringConvert(dataRow, "orderBillState");
				String orderBillZip       = DBUtil.stringConvert(dataRow, "orderBillZip");
				String orderBillProvince  = DBUtil.stringConvert(dataRow, "orderBillProvince");
				String orderBillCountry   = DBUtil.stringConvert(dataRow, "orderBillCountry");
				String orderBillPhone     = DBUtil.stringConvert(dataRow, "orderBillPhone");
				String orderBillFax       = DBUtil.stringConvert(dataRow, "orderBillFax");
				String orderBillEmail     = DBUtil.stringConvert(dataRow, "orderBillEmail");
				String orderNote          = DBUtil.stringConvert(dataRow, "orderNote");
				DateTime dateCreated      = DBUtil.dateTimeConvert(dataRow, "dateCreated");
				DateTime dateDeleted      = DBUtil.dateTimeConvert(dataRow, "dateDeleted");
				DateTime dateSuspended    = DBUtil.dateTimeConvert(dataRow, "dateSuspended");

				Address shipInfo          = new Address(orderShipAdd1, orderShipAdd2, orderShipCity, orderShipState, orderShipZip, orderShipProvince, orderShipCountry);
				Address billInfo          = new Address(orderBillAdd1, orderBillAdd2, orderBillCity, orderBillState, orderBillZip, orderBillProvince, orderBillCountry);
				// Note that the constructor takes dateSuspended before dateDeleted, the reverse of
				// the order they are read in above.
				Order order               = new Order(orderId, shopperId, shopCartId, orderStatusId, paymentType, paymentStatus, orderShipFName, orderShipLName,
													shipInfo, orderShipPhone, orderShipFax, orderShipEmail, orderBillFName, orderBillLName, billInfo,
													orderBillPhone, orderBillFax, orderBillEmail, orderNote, dateCreated, dateSuspended, dateDeleted);
				orders[count++]           = order;
			}

			return orders;
		}
	}
}
