using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceApi.Xml;
using com.dravirio.ECommerceApi.Basic;

namespace com.dravirio.ECommerceApi.DbHandler
{
	/// <summary>
	/// Summary description for OrderStatusDbHandler.
	/// </summary>
	public class OrderStatusDbHandler:AbstractDbHandler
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
		public OrderStatusDbHandler()
		{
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
			// The create query must take its parameters in the order bound below, with both dates
			// formatted by DateTime.ToString.
			string query = _xmlSqlAccess.queryWriteGet(ECommConstant.ORDERSTATUS_CREATE);
			OrderStatus orderStatus  = (OrderStatus) obj;

			_dbAccess.setParams(new SqlCommand(query),
				orderStatus.stage.ToString(),
				orderStatus.dateShipped.ToString(),
				orderStatus.dateFulfilled.ToString(),
				orderStatus.shippingCourrierType.ToString(),
				orderStatus.statusNote,
				orderStatus.shippingNotes,
				orderStatus.courrierWebAddress,
				orderStatus.DateDeleted.ToString(),
				orderStatus.DateSuspended.ToString());
			Hashtable result   = _dbAccess.executeNonQuery();
			// The identity from the insert is stored on the passed object, which is then returned.
			orderStatus.id     = (int)result[ECommConstant.IDENTITY];

			return orderStatus;
		}

		/// <summary>
		/// delete a primary object reference in the database given the id.
		/// </summary>
		/// <param name="id">the id of the primary object that is to be deleted.</param>
		public void delete(int[] id)
		{
			string query = _xmlSqlAccess.queryWriteGet(ECommConstant.ORDERSTATUS_DELETE);
			// For ids {2, 5} the query gets two placeholders, bound in array order below.
			query        = SqlProcessor.INSqlGenerate(query, id.Length, true);

			_dbAccess.setParams(new SqlCommand(query), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		/// <summary>
		/// save the changes made to the primary object passed. the changes made must be in the database before the passed object
		/// is save. if it is not the method will throw a db exception.
		/// </summary>
		/// <param name="obj">a primary object that is to be saved into the database, must be an instance of orderstatus.</param>
		/// <returns>an orderstatus object if it is save successfully.</returns>
		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string query                  = _xmlSqlAccess.queryWriteGet(ECommConstant.ORDERSTATUS_UPDATE);
			OrderStatus[] orderStatus     = new OrderStatus[obj.Length];

			for(int i = 0; i < orderStatus.Length; i++)
			{
				OrderStatus orderStat = (OrderStatus) obj[i];
				// The id is the last parameter here and is not part of the create list; the update
				// query must expect it after DateSuspended.
				_dbAccess.setParams(new SqlCommand(query),
					orderStat.stage.ToString(),
					orderStat.dateShipped.ToString(),
					orderStat.dateFulfilled.ToString(),
					orderStat.shippingCourrierType.ToString(),
					orderStat.statusNote,
					orderStat.shippingNotes,
					orderStat.courrierWebAddress,
					orderStat.DateDeleted.ToString(),
					orderStat.DateSuspended.ToString(),
					orderStat.id.ToString());
				// Each status is saved by a separate call, so an exception stops the loop with the
				// earlier rows already written.
				_dbAccess.executeNonQuery();
				orderStatus[i] = orderStat;
			}

			return orderStatus;
		}

		/// <summary>
		/// search for the list of primary objects with a matching key word. a key word may match
		/// on any of the list of columns specified for a primary object. e.g user object may
		/// match on user id or user loginname.
		/// </summary>
		/// <param name="name">the name to search for.</param>
		/// <param name="bool">specify whether or not to include deleted records in the result.</param>
		/// <returns>an array of primary objects matching the specified name, an empty array if there is no match.</returns>
		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable types = new Hashtable();
			// The numeric column is orderStatusId; the second entry pairs a date-time key with
			// dateCreated for the search.
			types.Add(ECommConstant.INT_TYPE, "orderStatusId");
			types.Add(ECommConstant.UNDEFINED_DATETIME, "dateCreated");

			FindEvaluator evaluator = new FindEvaluator(new string[] {"orderStatusId", "dateCreated"}, "orderStatus", types, name, findDeleted);
			return evaluator.find();
		}

		/// <summary>
		/// find the list of primary objects matching the specified ids.
		/// </summary>
		/// <param name="id">the ids to match with.</param>
		/// <returns>an array of primary objects matching the specified ids, an empty array if there is no match.</returns>
		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string query            = _xmlSqlAccess.queryReadGet(ECommConstant.ORDERSTATUS_LOOKUP);
			query                   = SqlProcessor.INSqlGenerate(query, ids.Length, true);

			_dbAccess.setParams(new SqlCommand(query), ArrayUtils.convertToStringArray(ids));
			DataSet data            = _dbAccess.executeQueryDataset("OrderStatus", "orderStatus");
			// The result length follows the rows returned, not the number of ids asked for.
			OrderStatus[] status    = new OrderStatus[data.Tables["orderStatus"].Rows.Count];

			int count = 0;
			foreach (DataRow dataRow in data.Tables["orderStatus"].Rows)
			{
				int orderStatusId         = DBUtil.intConvert(dataRow, "orderStatusId");
				int orderStatusStage      = DBUtil.intConvert(dataRow, "orderStatusStage");
				DateTime dateShipped      = DBUtil.dateTimeConvert(dataRow, "orderStatusDateShipped");
				// The fulfilled date is read from the orderStatusDateDelivered column and the
				// shipping notes from orderStatusShippingNumber, so column names and property
				// names differ here.
				DateTime dateFulfilled    = DBUtil.dateTimeConvert(dataRow, "orderStatusDateDelivered");
				int shippingCourrierType  = DBUtil.intConvert(dataRow, "shippingCourrierType");
				String orderStatusNotes   = DBUtil.stringConvert(dataRow, "orderStatusNotes");
				String shippingNotes      = DBUtil.stringConvert(dataRow, "orderStatusShippingNumber");
				String courrierWebAddress = DBUtil.stringConvert(dataRow, "courrierWebAddress");
				DateTime dateCreated      = DBUtil.dateTimeConvert(dataRow, "dateCreated");
				DateTime dateSuspended    = DBUtil.dateTimeConvert(dataRow, "dateSuspended");
				DateTime dateDeleted      = DBUtil.dateTimeConvert(dataRow, "dateDeleted");
				
				// This constructor takes dateDeleted before dateSuspended, unlike the Order
				// constructor.
				OrderStatus orderStatus   = new OrderStatus(orderStatusId, orderStatusStage, dateShipped, dateFulfilled, shippingCourrierType,
															orderStatusNotes, shippingNotes, courrierWebAddress, dateCreated, dateDeleted, dateSuspended);
				status[count++]           = orderStatus;
			}

			return status;
		}
	}
}
