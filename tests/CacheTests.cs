/*
 * Checks that the data-object cache keeps its entries apart by database name and by entry kind,
 * and that InvalidateAll empties every cache that was registered in a shared list.
 */
using System.Collections.Generic;
using Infusion.BusinessUtilities.Caching;
using Infusion.DataObjects;
using Xunit;

namespace Infusion.Tests
{
	public class CacheTests
	{
		[Fact]
		public void DataObjectSetByIdIsReadByStringKeyInItsOwnDatabaseOnly()
		{
			DataObjectCache cache = new DataObjectCache(new List<DataObjectCache>());
			DOLicence licence = new DOLicence();

			cache.SetDataObject("db1", 42, licence);

			Assert.Same(licence, cache.GetDataObject("db1", "42"));
			Assert.Null(cache.GetDataObject("db2", 42));
			// The strings "db1"+"42" and "db14"+"2" both run together as "db142", so this checks
			// that the database name and the key do not share one entry.
			Assert.Null(cache.GetDataObject("db14", 2));
			// An int entry is separate from a data-object entry even under the same database and
			// key.
			Assert.Null(cache.GetInt("db1", "42"));
		}

		[Fact]
		public void InvalidateAllOnEachCacheOfTheSharedListEmptiesThem()
		{
			List<DataObjectCache> caches = new List<DataObjectCache>();
			DataObjectCache first = new DataObjectCache(caches);
			DataObjectCache second = new DataObjectCache(caches);
			first.SetInt("db1", "Count", 7);
			second.SetDataObjectList("db2", "List", new List<DOBase>());

			foreach (DataObjectCache cache in caches)
			{
				cache.InvalidateAll();
			}

			// Two caches were built with the list, so each one has added itself to it.
			Assert.Equal(2, caches.Count);
			Assert.Null(first.GetInt("db1", "Count"));
			Assert.Null(second.GetDataObjectList("db2", "List"));
		}
	}
}
