using System;
using System.Collections;
using System.Xml;

using com.dravirio.ECommerceApi.Builder;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.Util;
using MagicShopper.exceptions;
using System.Text;

namespace com.dravirio.ECommerceApi.Caching {
	/// <summary>
	/// SubCat cache that uses memory heap. 
	/// </summary>
	public class SubCatCache {

		private XmlDocument configuration;
		/// <summary>
		/// Keys are strings built by getKey, and values are SearchResultBuilder pages.
		/// </summary>
		private Hashtable _productList;
		private int _cacheSize;
		private bool _cachingEnabled;
		/// <summary>
		/// Separates key fields. sortKey and sortOrder must not contain it, or key fields shift
		/// when split.
		/// </summary>
		private char DIVIDER = '`';

		/// <summary>
		/// Creates a new SubCatCache instance.
		/// </summary>
		public SubCatCache() {
			try {
				configuration = new XmlDocument();
				configuration.Load(ECommConstant.INTERNAL_CONFIG_PATH);
				XmlUtil xmlUtil = new XmlUtil();

				// determine if the cache should be enabled (true/false)
				System.Xml.XmlNode node = xmlUtil.runXPath(configuration, "config/caching/enabled");
				// A parse failure or missing node surfaces as the ConfigurationException below.
				_cachingEnabled = Boolean.Parse(node.InnerText);

				// if caching is enabled than continue to get cache size
				if (_cachingEnabled) {
					// get the max number of subcat lists that can be cached
					node = xmlUtil.runXPath(configuration, "config/caching/subcatlistsize");
					// Only read when caching is on. Otherwise it stays 0 and is unused.
					_cacheSize = Int32.Parse(node.InnerText);
				}
			} catch (Exception e) {
				throw new ConfigurationException("Could not load caching config", e);
			}
			_productList = new Hashtable();
		}

		/// <summary>
		/// Returns a product list for a given sub category, a given page number,
		/// a given sort key and sort order from the cache, if it exists.
		/// </summary>
		/// <param name="subCatId">the sub category id</param>
		/// <param name="pageNumber">the page number</param>
		/// <param name="sortKey">the sort key</param>
		/// <param name="sortOrder">the sort order</param>
		/// <returns>the product list</returns>
		public SearchResultBuilder get(int subCatId, int pageNumber, String sortKey, String sortOrder) {
			// Null means "not cached", both when caching is off and on a miss. Callers must then
			// build the page themselves.
			if (!_cachingEnabled) {
				// caching not enabled, return null
				return null;
			}

			// create the key from these values
			string key = getKey(subCatId, pageNumber, sortKey, sortOrder);

			if (_productList.ContainsKey(key)) {
				// return the product list
				return (SearchResultBuilder)_productList[key];
			}

			return null;
		}

		/// <summary>
		/// Adds the specified product list to the cache.
		/// </summary>
		/// <param name="subCatId">the sub category id</param>
		/// <param name="pageNumber">the page number</param>
		/// <param name="sortKey">the sort key</param>
		/// <param name="sortOrder">the sort order</param>
		/// <param name="srb">the product list</param>
		public void add(int subCatId, int pageNumber, String sortKey, String sortOrder, SearchResultBuilder srb) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			// create the key from these values
			string key = getKey(subCatId, pageNumber, sortKey, sortOrder);

			// An existing entry is kept and the new srb is discarded, so a changed page needs drop
			// first.
			if (_productList.ContainsKey(key)) {
				// don't come in here again
				return;
			}

			// check size of the cache
			if (_productList.Count == _cacheSize) {
				// remove a record from the old cache
				IDictionaryEnumerator enumerator = _productList.GetEnumerator();
				// Evicts the first entry in Hashtable enumeration order, which is arbitrary rather
				// than the oldest.
				while (enumerator.MoveNext()) {
					DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
					string removeKey = (string)entry.Key;
					_productList.Remove(removeKey);
					break;
				}
				// add to cache
				_productList.Add(key, srb);
			} else {
				// add to the cache
				_productList.Add(key, srb);
			}
		}

		/// <summary>
		/// Drops all values from the cache with the given sub cat id.
		/// </summary>
		/// <param name="subCatId">the sub category id</param>
		public void drop(String subCatId) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			// Throws FormatException for non-numeric input, which is not wrapped.
			int catId = Int32.Parse(subCatId);
			// Keys are collected into an array first, so entries are not removed while
			// _productList is being enumerated.
			drop(getAllKeysForSubCat(catId));
		}

		/// <summary>
		/// Drops all the values from the cache for a given set of keys.
		/// </summary>
		/// <param name="keys">the keys to be removed</param>
		public void drop(string[] keys) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			for (int i = 0; i < keys.Length; i++) {
				string key = keys[i];

				if (_productList.ContainsKey(key)) {
					_productList.Remove(key);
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
			_productList.Clear();
		}

		/// <summary>
		/// Gets a key string from these values which must be used for all methods
		/// that require a key.
		/// </summary>
		/// <param name="subCatId">the sub category id</param>
		/// <param name="pageNumber">the page number</param>
		/// <param name="sortKey">the sort key</param>
		/// <param name="sortOrder">the sort order</param>
		/// <returns>the key</returns>
		private string getKey(int subCatId, int pageNumber, String sortKey, String sortOrder) {
			StringBuilder sb = new StringBuilder();
			// For example, subCatId 12, page 3, sortKey "price", sortOrder "asc" gives
			// "12`3`price`asc". A null sort value appends nothing.
			sb.Append(subCatId).Append(DIVIDER).Append(pageNumber).Append(DIVIDER).Append(sortKey)
				.Append(DIVIDER).Append(sortOrder);
			return sb.ToString();
		}

		/// <summary>
		/// Gets the string array of keys which have the given sub cat id in their string.
		/// </summary>
		/// <param name="subCatId">the sub cat id</param>
		/// <returns>the keys found</returns>
		private string[] getAllKeysForSubCat(int subCatId) {
			ArrayList list = new ArrayList();

			IDictionaryEnumerator enumerator = _productList.GetEnumerator();
			while (enumerator.MoveNext()) {
				DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
				string key = (string)entry.Key;

				// split the key on the divider to get the sub cat id
				String[] values = key.Split(DIVIDER);
				// Matches only on the first field. For example, id 1 matches "1`..." but not
				// "12`...".
				if (subCatId == Int32.Parse(values[0])) {
					// add to the array
					list.Add(key);
				}
			}
			String[] result = (String[])list.ToArray(typeof(String));

			return result;
		}

	}
}
