using System;
using System.Collections;
using System.Xml;

using MagicShopper.exceptions;
using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.DbHandler;
using com.dravirio.ECommerceApi.Util;

namespace com.dravirio.ECommerceApi.Caching {
	/// <summary>
	/// Product cache that uses memory heap. 
	/// </summary>
	public class ProductCache {

		/// <summary>
		/// Keys are boxed ints (product ids) and values are Product objects. Access is
		/// unsynchronized.
		/// </summary>
		private Hashtable _products;
		private int _cacheSize;
		private System.Xml.XmlDocument configuration;
		private bool _cachingEnabled;

		/// <summary>
		/// Creates a new ProductCache instance.
		/// </summary>
		public ProductCache() {
			try {
				configuration = new XmlDocument();
				configuration.Load(ECommConstant.INTERNAL_CONFIG_PATH);
				XmlUtil xmlUtil = new XmlUtil();
				
				// determine if the cache should be enabled (true/false)
				System.Xml.XmlNode node = xmlUtil.runXPath(configuration, "config/caching/enabled");
				// A missing node or a bad boolean ends up as the ConfigurationException below.
				_cachingEnabled = Boolean.Parse(node.InnerText);

				// if caching is enabled than continue to get cache size
				if (_cachingEnabled) {
					// get the max number of products that can be cached
					node = xmlUtil.runXPath(configuration, "config/caching/productsize");
					// Read only when caching is on. Otherwise it stays 0 and is unused, since
					// every method returns early.
					_cacheSize = Int32.Parse(node.InnerText);
				}
			} catch (Exception e) {
				throw new ConfigurationException("Could not load caching config", e);
			}
			_products = new Hashtable();
		}

		/// <summary>
		/// Gets a product for a given id from the cache.
		/// </summary>
		/// <param name="productId">the product id</param>
		/// <returns>the product</returns>
		public Product get(int productId) {
			// A single id goes through the bulk path. If the lookup returns nothing, indexing [0]
			// throws.
			int[] productIds = new int[] { productId };
			Product[] products = get(productIds);

			return products[0];
		}

		/// <summary>
		/// Gets products for a given set of product ids from the cache.
		/// </summary>
		/// <param name="productIds">the array of product ids</param>
		/// <returns>the array of products</returns>
		public Product[] get(int[] productIds) {
			if (!_cachingEnabled) {
				// using the db handler
				ProductDbHandler dbHandler = new ProductDbHandler();
				// With caching off, every call goes to the database and nothing is stored.
				return (Product[])dbHandler.lookup(productIds);
			}

			ArrayList list = new ArrayList();
			ArrayList idList = new ArrayList();

			// Cache hits come first and database results after. For example, for ids {5,7} with
			// only 7 cached, the result is {7,5}.
			for (int i = 0; i < productIds.Length; i++) {
				int productId = productIds[i];
				if (_products.ContainsKey(productId)) {
					list.Add(_products[productId]);
				} else {
					idList.Add(productId);
				}
			}

			// create an array from the id list
			int[] newIds = (int[])idList.ToArray(typeof(int));
			if (newIds.Length > 0) {
				// get the missing products
				ProductDbHandler dbHandler = new ProductDbHandler();
				// Only the ids that missed the cache are fetched.
				Product[] tempProducts = (Product[])dbHandler.lookup(newIds);

				// add them to the list
				add(tempProducts);

				// add the rest of the database products to the array list
				for (int i = 0; i < tempProducts.Length; i++) {
					Product product = tempProducts[i];
					list.Add(product);
				}
			}

			// create an array for the array list and return it
			Product[] result = (Product[])list.ToArray(typeof(Product));
			return result;
		}

		/// <summary>
		/// Adds the specified product to the cache
		/// </summary>
		/// <param name="product">the product to be added</param>
		public void add(Product product) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}
			Product[] products = new Product[1];
			products[0] = product;

			add(products);
		}

		/// <summary>
		/// Adds the specified products to the cache
		/// </summary>
		/// <param name="products">the products to be added</param>
		public void add(Product[] products) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			for (int i = 0; i < products.Length; i++) {
				Product product = products[i];

				// Returning here ends the whole batch at the first id already cached. The later
				// products are not added.
				if (_products.ContainsKey(product.id)) {
					// don't add again
					return;
				}

				// Equality keeps the count capped at _cacheSize when all inserts come through
				// here.
				if (_products.Count == _cacheSize) {
					// remove a record from the old cache
					IDictionaryEnumerator enumerator = _products.GetEnumerator();
					// Removes the first entry in Hashtable enumeration order, which is arbitrary
					// rather than the oldest. It breaks immediately so the modified table is not
					// enumerated further.
					while (enumerator.MoveNext()) {
						DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
						int removeKey = (int)entry.Key;
						_products.Remove(removeKey);
						break;
					}
					_products.Add(product.id, product);
				} else {
					_products.Add(product.id, product);
				}
			}
		}

		/// <summary>
		/// Drops a product for a given id from the cache
		/// if not in cache, nothing happens.
		/// </summary>
		/// <param name="id">the product id</param>
		public void drop(int id) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}
			int[] ids = new int[1];
			ids[0] = id;

			drop(ids);
		}

		/// <summary>
		/// Drops products for a given set of ids from the cache
		/// if not in cache, nothing happens.
		/// </summary>
		/// <param name="ids">the ids of the products to be dropped</param>
		public void drop(int[] ids) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			for (int i = 0; i < ids.Length; i++) {
				int id = ids[i];

				if (_products.ContainsKey(id)) {
					_products.Remove(id);
				}
			}
		}

		/// <summary>
		/// Drops all records from the cache.
		/// </summary>
		public void dropAll() {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}
			_products.Clear();
		}

	}
}
