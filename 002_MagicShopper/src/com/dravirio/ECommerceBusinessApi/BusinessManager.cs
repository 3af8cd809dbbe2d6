/*
 * Turns named queries and ServiceManager calls into the shop's business operations: catalogue,
 * order and report DataSets, shopper and admin sign-in and secret lookups, cart maintenance and
 * totals, id lists, and permanent deletion. Query results are read from the DataSet table named
 * after the query, and ids collected from those tables are handed to ServiceManager lookups to get
 * objects. Database calls create a new DBManager each time, and the class keeps no instance state.
 * The static TABLES and CHILDREN arrays drive permanentDelete and deleteChildren, which remove
 * every row pointing at the deleted ones before the rows themselves.
 */
using System;
using System.Collections;
using System.Data;
using com.dravirio.ECommerceApi;
using com.dravirio.ECommerceApi.Basic;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Db;
using com.dravirio.ECommerceApi.DbHandler;
using com.dravirio.ECommerceApi.Transaction;
using com.dravirio.ECommerceApi.Util;
using com.dravirio.ECommerceBusinessApi.Db;
using MagicShopper.objects;

namespace com.dravirio.ECommerceBusinessApi
{
	/// <summary>
	/// The business functions built on the named queries (DBManager) and the ServiceManager.
	/// Each DataSet comes back with its table named after the query.
	/// </summary>
	public class BusinessManager
	{
		public BusinessManager()
		{
		}

		#region DataSets

		public DataSet categoryAllGet()
		{
			return new DBManager().dataSetGetNoParams("CATEGORY_ALL_GET");
		}

		public DataSet categoryAllGetWithoutSuspended()
		{
			return new DBManager().dataSetGetNoParams("CATEGORY_ALL_GET_WITHOUT_SUSPENDED");
		}

		public DataSet subCategoryGet(int catId)
		{
			// Parameters go to dataSetGet as an array of strings in order; an int id is sent as
			// its decimal text.
			return new DBManager().dataSetGet("SUBCATEGORY_GET", new string[]{catId.ToString()});
		}

		public DataSet subCategoryGetWithoutSuspended(int catId)
		{
			return new DBManager().dataSetGet("SUBCATEGORY_GET_WITHOUT_SUSPENDED", new string[]{catId.ToString()});
		}

		public DataSet productGet(int catId, int subCatId)
		{
			return new DBManager().dataSetGet("PRODUCT_GET", new string[]{catId.ToString(), subCatId.ToString()});
		}

		public DataSet productInStockGet(int catId, int subCatId)
		{
			return new DBManager().dataSetGet("PRODUCT_GET_IN_STOCK", new string[]{catId.ToString(), subCatId.ToString()});
		}

		public DataSet propertyNameAllGet()
		{
			return new DBManager().dataSetGetNoParams("PROPERTYNAME_ALL_GET");
		}

		public DataSet propertyNameByProduct(int productId)
		{
			return new DBManager().dataSetGet("PROPERTYNAME_GET_BY_PRODUCT", new string[]{productId.ToString()});
		}

		public DataSet propertyValueGet(int propertyNameId)
		{
			return new DBManager().dataSetGet("PROPERTYVALUE_GET", new string[]{propertyNameId.ToString()});
		}

		public DataSet noticesAllGet()
		{
			return new DBManager().dataSetGetNoParams("NOTICES_ALL_GET");
		}

		public DataSet startupInfoGet()
		{
			return new DBManager().dataSetGetNoParams("STARTUPINFO_CURRENT_GET");
		}

		public DataSet startupInfoGetByName()
		{
			return new DBManager().dataSetGetNoParams("STARTUPINFO_CURRENT_GET_BY_NAME");
		}

		public DataSet taxAllGet()
		{
			return new DBManager().dataSetGetNoParams("TAX_ALL_GET");
		}

		public DataSet hotsellerAllGet()
		{
			return new DBManager().dataSetGetNoParams("HOTSELLER_GET_ALL_2");
		}

		public DataSet hotseller_All_Get()
		{
			// Gives the same result as hotsellerAllGet under a second name; both read
			// HOTSELLER_GET_ALL_2.
			return hotsellerAllGet();
		}

		public DataSet orderAllGet()
		{
			return new DBManager().dataSetGetNoParams("ORDER_ALL_GET");
		}

		public DataSet orderStatusAllGet()
		{
			return new DBManager().dataSetGetNoParams("ORDERSTATUS_ALL_GET");
		}

		public DataSet shopperAllGet()
		{
			return new DBManager().dataSetGetNoParams("SHOPPER_ALL_GET");
		}

		public DataSet shoppingCartAllGet()
		{
			return new DBManager().dataSetGetNoParams("SHOPCART_ALL_GET");
		}

		public DataSet shopCartItemsByShopCart(int shopCartId)
		{
			return new DBManager().dataSetGet("SHOPCARTITEM_GET_BY_SHOPCART", new string[]{shopCartId.ToString()});
		}

		public DataSet shoppingCartItemForOrder(int orderId)
		{
			return new DBManager().dataSetGet("SHOPCARTITEM_GET_BY_ORDER", new string[]{orderId.ToString()});
		}

		public DataSet customerListReport()
		{
			return new DBManager().dataSetGetNoParams("CUSTOMER_LIST_REPORT");
		}

		#endregion

		#region Reports

		// The dates are the texts of the report pages' date boxes; both days are included.
		public DataSet bestsellersReport(string from, string to)
		{
			// The from and to strings are passed on without parsing or checking.
			return new DBManager().dataSetGet("BESTSELLERS_REPORT", new string[]{from, to});
		}

		public DataSet salesReportByCategory(string from, string to)
		{
			return new DBManager().dataSetGet("SALES_REPORT_BY_CATEGORY", new string[]{from, to});
		}

		public DataSet salesReportByOrder(string from, string to)
		{
			return new DBManager().dataSetGet("SALES_REPORT_BY_ORDER", new string[]{from, to});
		}

		public DataSet salesReportByProduct(string from, string to)
		{
			return new DBManager().dataSetGet("SALES_REPORT_BY_PRODUCT", new string[]{from, to});
		}

		public DataSet salesReportByRegion(string from, string to)
		{
			return new DBManager().dataSetGet("SALES_REPORT_BY_REGION", new string[]{from, to});
		}

		public DataSet salesReportBySubCategory(string from, string to)
		{
			return new DBManager().dataSetGet("SALES_REPORT_BY_SUBCATEGORY", new string[]{from, to});
		}

		public DataSet salesReportByShopper(string from, string to)
		{
			return new DBManager().dataSetGet("SALES_REPORT_BY_SHOPPER", new string[]{from, to});
		}

		#endregion

		#region Login

		/// <summary>
		/// Logs in as the newest shopper with this email.
		/// </summary>
		public Hashtable loginShopper(string email, string pwd)
		{
			// Exactly one MESSAGE entry is added on every path: USER_NOT_FOUND when no row comes
			// back, SUCCESS together with the shopper's id under CURRENTSHOPPER, or
			// PASSWORD_FAILED.
			Hashtable result = new Hashtable();
			DataSet ds = new DBManager().dataSetGet("SHOPPER_GET_BY_EMAIL", new string[]{email});
			DataTable table = ds.Tables["SHOPPER_GET_BY_EMAIL"];
			// Only row 0 is read; any further rows for the same email are ignored.
			if(table.Rows.Count == 0)
			{
				result.Add(ECommConstant.MESSAGE, ECommConstant.USER_NOT_FOUND);
			}
			else if(DBUtil.stringConvert(table.Rows[0], "shopperPassword").Equals(pwd))
			{
				result.Add(ECommConstant.MESSAGE, ECommConstant.SUCCESS);
				result.Add(ECommConstant.CURRENTSHOPPER, DBUtil.intConvert(table.Rows[0], "shopperId"));
			}
			else
			{
				result.Add(ECommConstant.MESSAGE, ECommConstant.PASSWORD_FAILED);
			}
			return result;
		}

		/// <summary>
		/// Logs in as the newest admin with this email.
		/// </summary>
		public Hashtable loginAdmin(string email, string pwd)
		{
			// The same three outcomes as loginShopper, with the id stored under ADMIN_ID instead
			// of CURRENTSHOPPER.
			Hashtable result = new Hashtable();
			DataSet ds = new DBManager().dataSetGet("ADMIN_GET_BY_EMAIL", new string[]{email});
			DataTable table = ds.Tables["ADMIN_GET_BY_EMAIL"];
			if(table.Rows.Count == 0)
			{
				result.Add(ECommConstant.MESSAGE, ECommConstant.USER_NOT_FOUND);
			}
			else if(DBUtil.stringConvert(table.Rows[0], "adminPassword").Equals(pwd))
			{
				result.Add(ECommConstant.MESSAGE, ECommConstant.SUCCESS);
				result.Add(ECommConstant.ADMIN_ID, DBUtil.intConvert(table.Rows[0], "adminId"));
			}
			else
			{
				result.Add(ECommConstant.MESSAGE, ECommConstant.PASSWORD_FAILED);
			}
			return result;
		}

		/// <returns>the newest shopper's secret question, answer and password; null when no shopper has this email</returns>
		public Hashtable getSecretInformationForShopper(string email)
		{
			// Runs the same query as loginShopper, so it reads the same first row.
			DataSet ds = new DBManager().dataSetGet("SHOPPER_GET_BY_EMAIL", new string[]{email});
			DataTable table = ds.Tables["SHOPPER_GET_BY_EMAIL"];
			if(table.Rows.Count == 0)
				return null;

			Hashtable result = new Hashtable();
			result.Add(AbstractPrimaryObject.SECRET_QUESTION, DBUtil.stringConvert(table.Rows[0], "shopperSecretQuestion"));
			result.Add(AbstractPrimaryObject.SECRET_ANSWER, DBUtil.stringConvert(table.Rows[0], "shopperSecretAnswer"));
			result.Add(AbstractPrimaryObject.SECRET_PASSWORD, DBUtil.stringConvert(table.Rows[0], "shopperPassword"));
			return result;
		}

		/// <returns>the newest admin's secret question, answer and password; null when no admin has this email</returns>
		public Hashtable getSecretInformationForAdmin(string email)
		{
			DataSet ds = new DBManager().dataSetGet("ADMIN_GET_BY_EMAIL", new string[]{email});
			DataTable table = ds.Tables["ADMIN_GET_BY_EMAIL"];
			if(table.Rows.Count == 0)
				return null;

			Hashtable result = new Hashtable();
			result.Add(AbstractPrimaryObject.SECRET_QUESTION, DBUtil.stringConvert(table.Rows[0], "adminSecretQuestion"));
			result.Add(AbstractPrimaryObject.SECRET_ANSWER, DBUtil.stringConvert(table.Rows[0], "adminSecretAnswer"));
			result.Add(AbstractPrimaryObject.SECRET_PASSWORD, DBUtil.stringConvert(table.Rows[0], "adminPassword"));
			return result;
		}

		/// <returns>the id of the newest shopper with this email, UNDEFINED_INT when none</returns>
		public int shopperIdGetByEmail(string email)
		{
			// The same query and first row as loginShopper; only the id is taken.
			DataSet ds = new DBManager().dataSetGet("SHOPPER_GET_BY_EMAIL", new string[]{email});
			DataTable table = ds.Tables["SHOPPER_GET_BY_EMAIL"];
			if(table.Rows.Count == 0)
				return ECommConstant.UNDEFINED_INT;

			return DBUtil.intConvert(table.Rows[0], "shopperId");
		}

		#endregion

		#region Shopping cart

		/// <summary>
		/// A product already in the cart is not added twice: the existing item takes the new
		/// quantity on top of its own and the new price.
		/// </summary>
		public ShoppingCartItem shopCartAddItem(ShoppingCartItem item)
		{
			ServiceManager sm = SingletonFactory.ServiceManager;
			// Two items count as the same product when prodId matches, whatever their other fields
			// hold.
			ShoppingCartItem[] items = shoppingCartGetAllItems(item.shopCartId);
			for(int i = 0; i < items.Length; i++)
			{
				if(items[i].prodId == item.prodId)
				{
					// E.g. a saved item of qty 2 at 9.99 and a new item of qty 3 at 8.99 for the
					// same product become one item of qty 5 at 8.99, saved by update; the returned
					// item is what the update gives back.
					items[i].Qty += item.Qty;
					items[i].Price = item.Price;
					return sm.shoppingCartItemUpdate(items[i]);
				}
			}
			// No saved item has this product, so a new item is created.
			return sm.shoppingCartItemCreate(item);
		}

		public ShoppingCartItem[] shoppingCartGetAllItems(int shopCartId)
		{
			// Item ids are collected in the row order of the query.
			DataTable table = shopCartItemsByShopCart(shopCartId).Tables["SHOPCARTITEM_GET_BY_SHOPCART"];
			int[] ids = new int[table.Rows.Count];
			for(int i = 0; i < ids.Length; i++)
			{
				ids[i] = DBUtil.intConvert(table.Rows[i], "shopCartItemId");
			}
			// An empty cart returns an empty array without calling shoppingCartItemLookup.
			if(ids.Length == 0)
				return new ShoppingCartItem[0];

			return SingletonFactory.ServiceManager.shoppingCartItemLookup(ids);
		}

		/// <summary>
		/// Sets the quantity of each item (key: item id, value: quantity). A quantity of 0 or
		/// less removes the item.
		/// </summary>
		public void shoppingCartItemsUpdate(Hashtable itemIdToQty)
		{
			ServiceManager sm = SingletonFactory.ServiceManager;
			ArrayList deleteIds = new ArrayList();
			ArrayList updateIds = new ArrayList();
			foreach(DictionaryEntry entry in itemIdToQty)
			{
				// Keys and values must be boxed ints; any other type fails the cast.
				if((int) entry.Value <= 0)
					deleteIds.Add((int) entry.Key);
				else
					updateIds.Add((int) entry.Key);
			}

			// Deletes run before the lookup, so the deleted ids are never fetched or updated.
			if(deleteIds.Count > 0)
				sm.shoppingCartItemDelete((int[]) deleteIds.ToArray(typeof(int)));

			if(updateIds.Count > 0)
			{
				// Only the ids kept for update are looked up, and each item then takes its
				// quantity from the table by its own id. E.g. {7: 0, 8: 3} deletes item 7 and sets
				// item 8 to quantity 3.
				ShoppingCartItem[] items = sm.shoppingCartItemLookup((int[]) updateIds.ToArray(typeof(int)));
				for(int i = 0; i < items.Length; i++)
				{
					items[i].Qty = (int) itemIdToQty[items[i].id];
				}
				// All changed items are saved in one update call, which is skipped when the lookup
				// returns no items.
				if(items.Length > 0)
					sm.shoppingCartItemUpdate(items);
			}
		}

		/// <summary>
		/// Brings the items to the products' current prices, then works out the cart's quantity,
		/// subtotal and shipping (by the configured shipping method and the cart's shipping type)
		/// and saves the cart. The tax is left as it is.
		/// </summary>
		public ShopCart shopCartSummaryUpdate(int shopCartId, ShoppingCartItem[] items)
		{
			ServiceManager sm = SingletonFactory.ServiceManager;
			ShopCart cart = sm.shopCartLookup(shopCartId);
			ShippingTypes shipping = SingletonFactory.ConfigReader.shippingData();

			int qty = 0;
			float subtotal = 0.0f;
			float fixedShipping = 0.0f;
			// Each item's price is brought to product.finalPrice and saved on its own before it is
			// counted, so the subtotal uses current prices and the caller's array is changed in
			// place.
			for(int i = 0; i < items.Length; i++)
			{
				Product product = sm.productLookup(items[i].prodId);
				// An item whose product is not found still counts in qty and subtotal at its
				// stored price, but adds no shipping.
				if(product != null)
				{
					if(product.finalPrice != items[i].Price)
					{
						items[i].Price = product.finalPrice;
						sm.shoppingCartItemUpdate(items[i]);
					}
					float shipPerItem = 0.0f;
					// Only shipping types 0 to 3 pick a per-item charge; any other type leaves it
					// at 0.
					switch(cart.shipType)
					{
						case 0: shipPerItem = product.ship0; break;
						case 1: shipPerItem = product.ship1; break;
						case 2: shipPerItem = product.ship2; break;
						case 3: shipPerItem = product.ship3; break;
					}
					// E.g. a ship0 of 1.5 on an item of qty 2 adds 3.0 to fixedShipping; a charge
					// of 0 or less adds nothing.
					if(shipPerItem > 0)
						fixedShipping += shipPerItem * items[i].Qty;
				}
				qty += items[i].Qty;
				subtotal += items[i].Price * items[i].Qty;
			}

			float shippingCost = 0.0f;
			float freeAfter = 0.0f;
			// A shipping method other than 0, 1 or 2 leaves the cost at 0.
			switch(shipping.getShippingMethod())
			{
				case 0:
					// Method 0 charges the sum of the per-item charges worked out above.
					shippingCost = fixedShipping;
					freeAfter = shipping.getFixedShippingFA(cart.shipType);
					break;
				case 1:
					// E.g. a subtotal of 80 with a 5 percent rate gives 80 * 5 / 100 = 4.
					shippingCost = subtotal * shipping.getPercentageShippingPercent(cart.shipType) / 100;
					freeAfter = shipping.getPercentageShippingFA(cart.shipType);
					break;
				case 2:
					// The first range whose from and to both bound the subtotal, ends included,
					// sets the cost; when no range matches, the cost stays 0.
					for(int j = 0; j < ECommConstant.MAX_RANGE_SHIPPING_OPTIONS; j++)
					{
						if(subtotal >= shipping.getFromRangeShipping(cart.shipType, j) && subtotal <= shipping.getToRangeShipping(cart.shipType, j))
						{
							shippingCost = shipping.getValueRangeShipping(cart.shipType, j);
							break;
						}
					}
					// The free-after amount is taken from range 0, whichever range matched.
					freeAfter = shipping.getRangeShippingFA(cart.shipType, 0);
					break;
			}
			// A free-after amount of 0 means shipping is never free.
			if(freeAfter > 0 && subtotal >= freeAfter)
				shippingCost = 0.0f;

			// Only these three fields of the cart looked up at the start are replaced before
			// saving; the result of shopCartUpdate is returned.
			cart.Qty = qty;
			cart.Subtotal = subtotal;
			cart.Shipping = shippingCost;
			return sm.shopCartUpdate(cart);
		}

		#endregion

		#region Lookups

		/// <returns>the tax rate (a fraction) of the state, 0 when the state has none</returns>
		public float taxGet(string state)
		{
			DataSet ds = new DBManager().dataSetGet("TAX_GET_BY_STATE", new string[]{state});
			DataTable table = ds.Tables["TAX_GET_BY_STATE"];
			if(table.Rows.Count == 0)
				return 0.0f;

			float rate = DBUtil.floatConvert(table.Rows[0], "rate");
			// A rate equal to UNDEFINED_FLOAT is also returned as 0.
			return (rate == ECommConstant.UNDEFINED_FLOAT) ? 0.0f : rate;
		}

		/// <returns>"category / sub category"</returns>
		public string catSubCatName(int subCatId)
		{
			ServiceManager sm = SingletonFactory.ServiceManager;
			SubCategory subCat = sm.subCategoryLookup(subCatId);
			// Returns UNDEFINED_STRING when the sub category is not found, and only the sub
			// category's name when its category is missing.
			if(subCat == null)
				return ECommConstant.UNDEFINED_STRING;

			Category cat = sm.categoryLookup(subCat.catId);
			if(cat == null)
				return subCat.name;

			return cat.name + " / " + subCat.name;
		}

		public int[] subCategoryIdsGet(int catId)
		{
			// Ids come in the row order of SUBCATEGORY_GET; an empty result gives an empty array.
			DataTable table = subCategoryGet(catId).Tables["SUBCATEGORY_GET"];
			int[] ids = new int[table.Rows.Count];
			for(int i = 0; i < ids.Length; i++)
			{
				ids[i] = DBUtil.intConvert(table.Rows[i], "subCatId");
			}
			return ids;
		}

		public int[] productIdsGet(int catId, int subCatId)
		{
			// Ids come in the row order of PRODUCT_GET; an empty result gives an empty array.
			DataTable table = productGet(catId, subCatId).Tables["PRODUCT_GET"];
			int[] ids = new int[table.Rows.Count];
			for(int i = 0; i < ids.Length; i++)
			{
				ids[i] = DBUtil.intConvert(table.Rows[i], "prodId");
			}
			return ids;
		}

		public Product[] hotsellerGetAll()
		{
			DataTable table = hotsellerAllGet().Tables["HOTSELLER_GET_ALL_2"];
			int[] prodIds = new int[table.Rows.Count];
			for(int i = 0; i < prodIds.Length; i++)
			{
				prodIds[i] = DBUtil.intConvert(table.Rows[i], "prodId");
			}
			// No hot sellers returns an empty array without calling productLookup.
			if(prodIds.Length == 0)
				return new Product[0];

			return SingletonFactory.ServiceManager.productLookup(prodIds);
		}

		/// <summary>
		/// Every value of every property name mapped to the product.
		/// </summary>
		public ProductProperties propertiesGet(int productId)
		{
			ProductProperties properties = new ProductProperties(productId);
			DataSet ds = new DBManager().dataSetGet("PROPERTIES_GET_BY_PRODUCT", new string[]{productId.ToString()});
			// Calls addProperty once per row, in row order.
			foreach(DataRow row in ds.Tables["PROPERTIES_GET_BY_PRODUCT"].Rows)
			{
				properties.addProperty(DBUtil.intConvert(row, "propertyNameId"), DBUtil.stringConvert(row, "propertyName"),
					DBUtil.intConvert(row, "propertyValueId"), DBUtil.stringConvert(row, "propertyValue"));
			}
			return properties;
		}

		public int[] propertyMapIdProductGet(int productId)
		{
			DataSet ds = new DBManager().dataSetGet("PROPERTYMAP_ID_GET_BY_PRODUCT", new string[]{productId.ToString()});
			DataTable table = ds.Tables["PROPERTYMAP_ID_GET_BY_PRODUCT"];
			int[] ids = new int[table.Rows.Count];
			for(int i = 0; i < ids.Length; i++)
			{
				ids[i] = DBUtil.intConvert(table.Rows[i], "propertyMapId");
			}
			return ids;
		}

		public int countProducts()
		{
			DataSet ds = new DBManager().dataSetGetNoParams("PRODUCT_COUNT");
			// Reads the first column of the first row, so the query must return at least one row
			// or Rows[0] throws.
			return Convert.ToInt32(ds.Tables["PRODUCT_COUNT"].Rows[0][0]);
		}

		#endregion

		/// <summary>
		/// Removes the rows for good, with every row that points at them (a shopper's carts and
		/// orders, a product's cart lines...). objType is one of the AbstractPrimaryObject type names
		/// that ServiceManager.findDeleted takes; any other name does nothing.
		/// </summary>
		public void permanentDelete(string objType, int[] ids)
		{
			// Every matching entry of TABLES is handled; the loop does not stop at the first
			// match.
			foreach(string[] type in TABLES)
			{
				if(objType.Equals(type[0]))
				{
					DBManager db = new DBManager();
					string sql = SqlProcessor.deleteSqlGenerator(ids, type[1], type[2]);
					// The children's where clause is the generated statement with its "delete from
					// <table> where " prefix cut off, so deleteSqlGenerator must start its SQL
					// with exactly that text or the clause is cut in the wrong place.
					deleteChildren(db, type[1], type[2], sql.Substring(("delete from " + type[1] + " where ").Length));
					// The rows themselves are deleted last, after every row that points at them.
					db.executeNonQuery(sql);
				}
			}
		}

		// Each type that permanentDelete takes: its name, its table and that table's id column.
		private static string[][] TABLES = {
			new string[] {AbstractPrimaryObject.CATEGORY, "category", "catId"},
			new string[] {AbstractPrimaryObject.SUBCATEGORY, "subcategory", "subcatId"},
			new string[] {AbstractPrimaryObject.PRODUCT, "product", "prodId"},
			new string[] {AbstractPrimaryObject.ORDER, "ordered", "orderId"},
			new string[] {AbstractPrimaryObject.ORDERSTATUS, "orderStatus", "orderStatusId"},
			new string[] {AbstractPrimaryObject.PROPERTYNAME, "propertyName", "propertyNameId"},
			new string[] {AbstractPrimaryObject.HOTSELLERS, "hotseller", "hotId"},
			new string[] {AbstractPrimaryObject.SHOPPINGCART, "shopCart", "shopCartId"},
			new string[] {AbstractPrimaryObject.SHOPPINGCARTITEM, "shopCartItem", "shopCartItemId"},
			new string[] {AbstractPrimaryObject.SHOPPER, "shopper", "shopperId"}
		};

		// Each foreign key: the table it points at, the table that holds it, its column there and
		// that table's id column.
		private static string[][] CHILDREN = {
			new string[] {"category", "subcategory", "catId", "subcatId"},
			new string[] {"category", "product", "catId", "prodId"},
			new string[] {"subcategory", "product", "subCatId", "prodId"},
			new string[] {"product", "shopCartItem", "prodId", "shopCartItemId"},
			new string[] {"product", "relatedProduct", "ProductAID", "relatedProductId"},
			new string[] {"product", "relatedProduct", "ProductBID", "relatedProductId"},
			new string[] {"product", "propertyMap", "prodId", "propertyMapId"},
			new string[] {"product", "hotseller", "prodId", "hotId"},
			new string[] {"propertyName", "propertyValue", "propertyNameId", "propertyValueId"},
			new string[] {"propertyName", "propertyMap", "propertyNameId", "propertyMapId"},
			new string[] {"shopper", "shopCart", "shopperId", "shopCartId"},
			new string[] {"shopper", "ordered", "shopperId", "orderId"},
			new string[] {"shopCart", "ordered", "shopCartId", "orderId"},
			new string[] {"shopCart", "shopCartItem", "shopCartId", "shopCartItemId"},
			new string[] {"orderStatus", "ordered", "orderStatusId", "orderId"},
			new string[] {"ordered", "payment", "orderId", "paymentId"}
		};

		/// <summary>
		/// Deletes, children first, every row that points at the rows of table that match where.
		/// </summary>
		private void deleteChildren(DBManager db, string table, string idColumn, string where)
		{
			// For each CHILDREN entry whose parent is table, that child's own children are deleted
			// first by recursion. E.g. for shopper rows the order is payment and ordered under
			// shopCart, then shopCartItem, then shopCart, then payment and ordered pointing at the
			// shopper.
			foreach(string[] child in CHILDREN)
			{
				if(child[0].Equals(table))
				{
					// The subquery nests one level deeper at each step; e.g. shopCart under
					// shopper gets "shopperId in (select shopperId from shopper where ...)" with
					// the parent's where inside.
					string childWhere = child[2] + " in (select " + idColumn + " from " + table + " where " + where + ")";
					deleteChildren(db, child[1], child[3], childWhere);
					// Runs after the recursive call, so nothing still points at these rows when
					// they go.
					db.executeNonQuery("delete from " + child[1] + " where " + childWhere);
				}
			}
		}

		/// <summary>
		/// Creates a category and a sub category under it in one transaction (the current
		/// session's, through the TransactionManager).
		/// </summary>
		public Category doAllSteps()
		{
			// The same id is given to the category handler and to the sub category's
			// transactionalCreate.
			int transactionId = 1;
			TransactionManager tm = SingletonFactory.TransactionManager;
			tm.beginTransaction();

			CategoryDbHandler cdb = new CategoryDbHandler(transactionId);
			Category cat = (Category) cdb.create(new Category("doAllSteps", "doAllSteps", "doAllSteps"));

			SubCategoryDbHandler scdb = new SubCategoryDbHandler();
			// Uses cat.id from the create above, so the category must be created first.
			scdb.transactionalCreate(new SubCategory(cat.id, "doAllSteps"), transactionId);

			// Both creates are committed together after the sub category is made.
			tm.commitTransaction();
			return cat;
		}
	}
}
