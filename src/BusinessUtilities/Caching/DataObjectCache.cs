using System;
using System.Collections.Generic;
using System.Linq;

using Infusion.DataObjects;

namespace Infusion.BusinessUtilities.Caching
{
	/// <summary>
	/// Holds cached values in four separate maps, each keyed by the database name and the caller's
	/// key with a NUL between them, so entries for one database never clash with another's, even
	/// where one name and key run on into another's.
	/// </summary>
	public class DataObjectCache
	{
	
		#region Private Properties

		private Dictionary<string, int> _intItems = new Dictionary<string, int>();
		private Dictionary<string, DateTime> _dateTimeItems = new Dictionary<string, DateTime>();
		private Dictionary<string, DOBase> _dataObjects = new Dictionary<string, DOBase>();
		private Dictionary<string, List<DOBase>> _dataObjectLists = new Dictionary<string, List<DOBase>>();

		#endregion

		#region Constructor

		private DataObjectCache()
		{
		}

		/// <summary>
		/// The new cache adds itself to the caller's list, which lets every cache in that list be
		/// reached at once, for example to call InvalidateAll on each.
		/// </summary>
		public DataObjectCache(List<DataObjectCache> cacheList)
		{
			cacheList.Add(this);
		}

		#endregion

		#region Private Methods

		private Dictionary<string, int> IntItems
		{
			get
			{
				return this._intItems;
			}
			set
			{
				this._intItems = value;
			}
		}

		private Dictionary<string, DateTime> DateTimeItems
		{
			get
			{
				return _dateTimeItems;
			}
			set 
			{
				_dateTimeItems = value;
			}
		}

		private Dictionary<string, DOBase> DataObjects
		{
			get 
			{
				return _dataObjects;
			}
			set 
			{
				_dataObjects = value;
			}
		}		

		private Dictionary<string, List<DOBase>> DataObjectLists
		{
			get 
			{
				return _dataObjectLists;
			}
			set 
			{
				_dataObjectLists = value;
			}
		}		
	
		/// <summary>
		/// A database name holds no NUL, so the name and key can always be told apart: "db1" with
		/// key "23" and "db12" with key "3" are different entries.
		/// </summary>
		private static string CacheKey(string databaseName, string key)
		{
			return databaseName + "\0" + key;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns null rather than throwing when nothing is cached, so callers can tell a miss
		/// apart from a stored zero.
		/// </summary>
		public int? GetInt(string databaseName, string key)
		{
			if (this.IntItems.ContainsKey(CacheKey(databaseName, key)))
			{
				return this.IntItems[CacheKey(databaseName, key)];
			}
			else
			{
				return null;
			}
		}		
		
		public DateTime? GetDateTime(string databaseName, string key)
		{
			if (this.DateTimeItems.ContainsKey(CacheKey(databaseName, key)))
			{
				return this.DateTimeItems[CacheKey(databaseName, key)];
			}
			else
			{
				return null;
			}
		}

		public DOBase GetDataObject(string databaseName, string key)
		{
			if (this.DataObjects.ContainsKey(CacheKey(databaseName, key)))
			{
				return this.DataObjects[CacheKey(databaseName, key)];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The id is turned into text, so id 42 and string key "42" hit the same entry.
		/// </summary>
		public DOBase GetDataObject(string databaseName, int id)
		{
			return this.GetDataObject(databaseName, id.ToString());
		}

		public List<DOBase> GetDataObjectList(string databaseName,string key)
		{
			if (this.DataObjectLists.ContainsKey(CacheKey(databaseName, key)))
			{
				return this.DataObjectLists[CacheKey(databaseName, key)];
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Overwrites any existing value and returns what was stored, so a load can be cached and
		/// used in one expression.
		/// </summary>
		public int SetInt(string databaseName, string key, int val)
		{
			this.IntItems[CacheKey(databaseName, key)] = val;
			return val;
		}

		public DateTime SetDateTime(string databaseName, string key, DateTime val)
		{
			this.DateTimeItems[CacheKey(databaseName, key)] = val;
			return val;
		}
	
		public DOBase SetDataObject(string databaseName, string key, DOBase dataObject)
		{
			this.DataObjects[CacheKey(databaseName, key)] = dataObject;
			return dataObject;
		}

		public void SetDataObject(string databaseName, int id, DOBase dataObject)
		{
			this.SetDataObject(databaseName, id.ToString(), dataObject);
		}

		public List<DOBase> SetDataObjectList(string databaseName, string key, List<DOBase> dataObjectList)
		{
			this.DataObjectLists[CacheKey(databaseName, key)] = dataObjectList;
			return dataObjectList;
		}

		public void InvalidateInt(string databaseName, string key)
		{
			this.IntItems.Remove(CacheKey(databaseName, key));
		}
	
		public void InvalidateInt()
		{
			this.IntItems.Clear();
		}

		public void InvalidateDateTime(string databaseName, string key)
		{
			this.DateTimeItems.Remove(CacheKey(databaseName, key));
		}		
	
		public void InvalidateDateTime()
		{
			this.DateTimeItems.Clear();
		}	
	
		public void InvalidateDataObject(string databaseName, string key)
		{
			this.DataObjects.Remove(CacheKey(databaseName, key));
		}

		public void InvalidateDataObject()
		{
			this.DataObjects.Clear();
		}

		public void InvalidateDataObjectList(string databaseName, string key)
		{
			this.DataObjectLists.Remove(CacheKey(databaseName, key));
		}

		/// <summary>
		/// Matches on the key alone across all databases: "Cust" removes db1's "Customer" and
		/// db2's "CustList" alike. The list is copied first because a dictionary cannot be changed
		/// while it is being enumerated.
		/// </summary>
		public void InvalidateDataObjectListLikeKey(string databaseName, string key)
		{
			List<string> keysToRemove = this.DataObjectLists.Where(x => x.Key.Contains(key)).Select(x => x.Key).ToList();
			foreach (string keyToRemove in keysToRemove)
			{
				this.DataObjectLists.Remove(keyToRemove);
			}
		}

		public void InvalidateDataObjectList()
		{
			this.DataObjectLists.Clear();
		}
		
		public void InvalidateAll()
		{
			InvalidateInt();
			InvalidateDateTime();
			InvalidateDataObject();
			InvalidateDataObjectList();
		}

		#endregion
	}
}
