using System;
using System.Collections;
using System.Xml;

using MagicShopper.exceptions;
using MagicShopper.objects;
using com.dravirio.ECommerceApi.Constants;
using com.dravirio.ECommerceApi.DbHandler;
using com.dravirio.ECommerceApi.Util;

namespace com.dravirio.ECommerceApi.Caching {
	/// <summary>
	/// Notice cache that uses memory heap. 
	/// </summary>
	public class NoticeCache {

		/// <summary>
		/// Keys are boxed ints (notice ids) and values are Notice objects. Access is not
		/// synchronized, so concurrent callers share one unsynchronized Hashtable.
		/// </summary>
		private Hashtable _notices;
		private int _cacheSize;
		private System.Xml.XmlDocument configuration;
		private bool _cachingEnabled;

		/// <summary>
		/// Creates a new NoticeCache instance.
		/// </summary>
		public NoticeCache() {
			try {
				configuration = new XmlDocument();
				configuration.Load(ECommConstant.INTERNAL_CONFIG_PATH);
				XmlUtil xmlUtil = new XmlUtil();
				
				// determine if the cache should be enabled (true/false)
				System.Xml.XmlNode node = xmlUtil.runXPath(configuration, "config/caching/enabled");
				// Any parse failure here, or a missing node, is rethrown below as
				// ConfigurationException, so a bad config stops construction.
				_cachingEnabled = Boolean.Parse(node.InnerText);

				// if caching is enabled than continue to get cache size
				if (_cachingEnabled) {
					// get the max number of notices that can be cached
					node = xmlUtil.runXPath(configuration, "config/caching/noticesize");
					// The size is read only when caching is on. Otherwise it stays 0 and is never
					// consulted, because every method returns early.
					_cacheSize = Int32.Parse(node.InnerText);
				}

			} catch (Exception e) {
				throw new ConfigurationException("Could not load caching config", e);
			}
			_notices = new Hashtable();
		}

		/// <summary>
		/// Gets a notice for a given id from the cache if the notice is 
		/// not in the cache, it's entered.
		/// </summary>
		/// <param name="noticeId">the notice id</param>
		/// <returns>the notice</returns>
		public Notice get(int noticeId) {
			// Wraps the id so single and bulk lookups share one path. An id not found yields an
			// empty result, and indexing it throws.
			int[] noticeIds = new int[] { noticeId };
			Notice[] notices = get(noticeIds);

			return notices[0];
		}

		/// <summary>
		/// Gets notices for a given set of notice ids from the cache, if the notice is 
		/// not in the cache, it's entered.
		/// </summary>
		/// <param name="noticeIds">the array of notice ids</param>
		/// <returns>the array of notices</returns>
		public Notice[] get(int[] noticeIds) {
			// With caching off, every call goes to the database and nothing is stored.
			if (!_cachingEnabled) {
				// using the db handler
				NoticesDbHandler dbHandler = new NoticesDbHandler();
				return (Notice[])dbHandler.lookup(noticeIds);
			}

			ArrayList list = new ArrayList();
			ArrayList idList = new ArrayList();

			// Cached hits go into the result first and database results are appended after them.
			// The returned array is therefore not in the order of noticeIds.
			for (int i = 0; i < noticeIds.Length; i++) {
				int noticeId = noticeIds[i];
				if (_notices.ContainsKey(noticeId)) {
					list.Add(_notices[noticeId]);
				} else {
					idList.Add(noticeId);
				}
			}

			// create an array from the id list
			int[] newIds = (int[])idList.ToArray(typeof(int));
			if (newIds.Length > 0) {
				// get the missing notices
				NoticesDbHandler dbHandler = new NoticesDbHandler();
				// Only the ids missing from the cache are sent to the database.
				Notice[] tempNotices = (Notice[])dbHandler.lookup(newIds);

				// add them to the list
				add(tempNotices);

				// add the rest of the database notices to the array list
				for (int i = 0; i < tempNotices.Length; i++) {
					Notice notice = tempNotices[i];
					list.Add(notice);
				}
			}

			// create an array for the array list and return it
			Notice[] result = (Notice[])list.ToArray(typeof(Notice));
			return result;
		}

		/// <summary>
		/// Adds the specified notice to the cache
		/// </summary>
		/// <param name="notice">the notice to be added</param>
		public void add(Notice notice) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}
			Notice[] notices = new Notice[1];
			notices[0] = notice;

			add(notices);
		}

		/// <summary>
		/// Adds the specified notices to the cache
		/// </summary>
		/// <param name="notices">the notices to be added</param>
		public void add(Notice[] notices) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			for (int i = 0; i < notices.Length; i++) {
				Notice notice = notices[i];

				// Returning here, rather than skipping, stops adding the rest of the batch as soon
				// as one id is already cached.
				if (_notices.ContainsKey(notice.id)) {
					// don't add again
					return;
				}

				// Equality, not >=, keeps the count at most _cacheSize while entries only come
				// through this method.
				if (_notices.Count == _cacheSize) {
					// remove a record from the old cache
					IDictionaryEnumerator enumerator = _notices.GetEnumerator();
					// Evicts whichever entry the Hashtable enumerates first. That is arbitrary
					// bucket order, not the oldest or least used entry. Removing before the loop
					// advances again avoids invalidating the enumerator.
					while (enumerator.MoveNext()) {
						DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
						int removeKey = (int)entry.Key;
						_notices.Remove(removeKey);
						break;
					}
					_notices.Add(notice.id, notice);
				} else {
					_notices.Add(notice.id, notice);
				}
			}
		}

		/// <summary>
		/// Drops a notice for a given id from the cache
		/// if not in cache, nothing happens.
		/// </summary>
		/// <param name="id">the notice id</param>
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
		/// Drops notices for a given set of ids from the cache
		/// if not in cache, nothing happens.
		/// </summary>
		/// <param name="ids">the ids of the notices to be dropped</param>
		public void drop(int[] ids) {
			if (!_cachingEnabled) {
				// caching not enabled, return
				return;
			}

			for (int i = 0; i < ids.Length; i++) {
				int id = ids[i];

				// The ContainsKey check is redundant for Hashtable.Remove but harmless. Unknown
				// ids are ignored.
				if (_notices.ContainsKey(id)) {
					_notices.Remove(id);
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
			_notices.Clear();
		}

	}
}
