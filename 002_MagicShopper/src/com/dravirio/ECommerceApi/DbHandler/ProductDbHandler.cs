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
	/// Summary description for ProductDbHandler.
	/// </summary>
	public class ProductDbHandler:AbstractDbHandler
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
		/// file path location
		/// </summary>
		private String _path = ECommConstant.XMLDB_PATH;

		/// <summary>
		/// class constructor
		/// </summary>
		public ProductDbHandler()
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
			string query   = _xmlSqlAccess.queryWriteGet(ECommConstant.PRODUCT_CREATE);
			Product prod   = (Product) obj;

			// The product create binds image after description and before price, while update
			// binds it after salePrice; each order must match its own stored query.
			_dbAccess.setParams(new SqlCommand(query),
					prod.catId.ToString(),
					prod.subCatId.ToString(),
					prod.sku,
					prod.name,
					prod.manufacturer,
					prod.description,
					prod.image,
					prod.price.ToString(),
					prod.saleStart.ToString(),
					prod.saleEnds.ToString(),
					((prod.active) ? 1:0).ToString(),
					prod.salePrice.ToString(),
					prod.ship0.ToString(),
					prod.ship1.ToString(),
					prod.ship2.ToString(),
					prod.ship3.ToString(),
					prod.DateDeleted.ToString(),
					prod.DateSuspended.ToString());	
			Hashtable result = _dbAccess.executeNonQuery();
			prod.id        = (int)result[ECommConstant.IDENTITY];

			return prod;
		}

		/// <summary>
		/// save the changes made to the primary object passed. the changes made must be in the database before the passed object
		/// is save. if it is not the method will throw a db exception.
		/// </summary>
		/// <param name="obj">a primary object that is to be saved into the database, must be an instance of product.</param>
		/// <returns>an product object if it is saved successfully.</returns>
		public AbstractPrimaryObject[] update(AbstractPrimaryObject[] obj)
		{
			string query           = _xmlSqlAccess.queryWriteGet(ECommConstant.PRODUCT_UPDATE);
			Product[] prods        = new Product[obj.Length];

			for(int i = 0; i < prods.Length; i++)
			{
				Product prod  = (Product) obj[i];
				// Update binds DateSuspended but not DateDeleted, then the id last for the row to
				// change.
				_dbAccess.setParams(new SqlCommand(query),
					prod.catId.ToString(),
					prod.subCatId.ToString(),
					prod.sku,
					prod.name,
					prod.manufacturer,
					prod.description,
					prod.price.ToString(),
					prod.saleStart.ToString(),
					prod.saleEnds.ToString(),
					((prod.active) ? 1:0).ToString(),
					prod.salePrice.ToString(),
					prod.image,
					prod.ship0.ToString(),
					prod.ship1.ToString(),
					prod.ship2.ToString(),
					prod.ship3.ToString(),
					prod.DateSuspended.ToString(),
					prod.id.ToString());

					// Each product is updated by its own call; a failure leaves the earlier
					// products already saved.
					_dbAccess.executeNonQuery();
					prods[i] = prod; 
			}

			return prods;
		}

		/// <summary>
		/// delete a primary product reference in the database given the id.
		/// </summary>
		/// <param name="id">the id of the product that is to be deleted.</param>
		public void delete(int[] id)
		{
			string query  = _xmlSqlAccess.queryWriteGet(ECommConstant.PRODUCT_DELETE);
			// One placeholder is generated for each id in the IN list, so three ids give three
			// bound parameters.
			query         = SqlProcessor.INSqlGenerate(query, id.Length, true);

			_dbAccess.setParams(new SqlCommand(query), ArrayUtils.convertToStringArray(id));
			_dbAccess.executeNonQuery();
		}

		/// <summary>
		/// search for the list of primary product with a name like the name provided.
		/// </summary>
		/// <param name="name">the name to search for</param>
		/// <param name="findDeleted">determine whether or not to include deleted entries in the search result.</param>
		/// <returns>an list of primary product matching the specified name, list object will be empty if there is no match.</returns>
		public FindResultBuilder find(string name, bool findDeleted)
		{
			Hashtable types = new Hashtable();
			// Numeric input is matched against prodId and text against prodName.
			types.Add(ECommConstant.INT_TYPE, "prodId");
			types.Add(ECommConstant.STRING_TYPE, "prodName");

			FindEvaluator evaluator = new FindEvaluator(new string[] {"prodId", "prodName"}, "product", types, name, findDeleted);
			return evaluator.find();
		}

		/// <summary>
		/// find the list of primary objects matching the specified ids.
		/// </summary>
		/// <param name="id">the ids to match with.</param>
		/// <returns>an array of primary objects matching the IDs, an empty array if there is no match.</returns>
		public AbstractPrimaryObject[] lookup(int[] ids)
		{
			string query      = _xmlSqlAccess.queryReadGet(ECommConstant.PRODUCT_LOOKUP);
			query             = SqlProcessor.INSqlGenerate(query, ids.Length, true);

			_dbAccess.setParams(new SqlCommand(query), ArrayUtils.convertToStringArray(ids));
			DataSet data      = _dbAccess.executeQueryDataset("Product", "product");
			// The array length equals the returned row count, so missing ids give a shorter array.
			Product[] prods   = new Product[data.Tables["product"].Rows.Count];

			int count = 0;
			foreach (DataRow dataRow in data.Tables["product"].Rows)
			{
				int id             = DBUtil.intConvert(dataRow, "prodId");
				int catId          = DBUtil.intConvert(dataRow, "catId");
				int subCatId       = DBUtil.intConvert(dataRow, "subCatId");
				String sku         = DBUtil.stringConvert(dataRow, "prodSku");
				String name        = DBUtil.stringConvert(dataRow, "prodName");
				String manu        = DBUtil.stringConvert(dataRow, "prodManu");
				String desc        = DBUtil.stringConvert(dataRow, "prodDesc");
				String image       = DBUtil.stringConvert(dataRow, "prodImg");
				float price        = DBUtil.floatConvert(dataRow, "prodPrice");
				DateTime saleSt    = DBUtil.dateTimeConvert(dataRow, "prodSaleStart");
				DateTime saleEn    = DBUtil.dateTimeConvert(dataRow, "prodSaleEnd");
				// prodActive is read back as a boolean, the reverse of the 1 or 0 written by
				// create and update.
				bool active        = DBUtil.booleanConvert(dataRow, "prodActive");
				float salePrice    = DBUtil.floatConvert(dataRow, "prodSalePrice");
				float ship0        = DBUtil.floatConvert(dataRow, "ship0");
				float ship1        = DBUtil.floatConvert(dataRow, "ship1");
				float ship2        = DBUtil.floatConvert(dataRow, "ship2");
				float ship3        = DBUtil.floatConvert(dataRow, "ship3");
				DateTime dateCre   = DBUtil.dateTimeConvert(dataRow, "dateCreated");
				DateTime dateDel   = DBUtil.dateTimeConvert(dataRow, "dateDeleted");
				DateTime dateSus   = DBUtil.dateTimeConvert(dataRow, "dateSuspended");

				// Product takes dateCreated, dateDeleted, dateSuspended in that order.
				Product prod       = new Product(id, catId, subCatId, sku, name, manu, desc, image, price, saleSt, saleEn, active, salePrice,
													ship0, ship1, ship2, ship3, dateCre, dateDel, dateSus);
				prods[count++]     = prod;
			}

			return prods;
		}
	}
}
