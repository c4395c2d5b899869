/*
 * Exercises the business utilities one after another and prints each result to the console:
 * per-database caching, record locking between two users, a licence exception sent through
 * data-contract serialization, resetting the audit fields, event arguments, and sorting with the
 * supplied comparers. The sections share no state except the invoice, which the audit-field
 * section builds and the event section reuses. The cache is built with a list that it joins, and
 * that list is what the program uses to invalidate it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Infusion.BusinessUtilities.Caching;
using Infusion.BusinessUtilities.Events;
using Infusion.BusinessUtilities.Exceptions;
using Infusion.BusinessUtilities.ExtensionMethods;
using Infusion.BusinessUtilities.Locking;
using Infusion.CommonUtilities;
using Infusion.CommonUtilities.Exceptions;
using Infusion.DataObjects;

namespace Infusion.Example
{
	/// <summary>
	/// A caller's data object with an audit number.
	/// </summary>
	public class DOInvoice : DOBase, IAuditNumber
	{
		public int AuditNumber
		{
			get;
			set;
		}
	}

	public static class Program
	{
		public static void Main()
		{
			// Caching, per database.
			List<DataObjectCache> caches = new List<DataObjectCache>();
			// The tests expect each new cache to add itself to the list passed in, so the ForEach
			// below reaches this cache.
			DataObjectCache cache = new DataObjectCache(caches);
			// The same key under two database names gives two separate entries, so Sales reads
			// version 1 and Archive reads version 9.
			cache.SetDataObject("Sales", 1, new DOInvoice { Version = 1 });
			cache.SetDataObject("Archive", 1, new DOInvoice { Version = 9 });
			cache.SetInt("Sales", "NextNumber", 100);
			cache.SetInt("Archive", "NextNumber", 500);
			// The Sales entry was stored under the int key 1 and is read here with the string "1";
			// the tests expect both to find the same entry.
			Console.WriteLine("Cache: Sales invoice 1 version {0}, Archive invoice 1 version {1}, next numbers {2} and {3}",
				cache.GetDataObject("Sales", "1").Version, cache.GetDataObject("Archive", 1).Version,
				cache.GetInt("Sales", "NextNumber"), cache.GetInt("Archive", "NextNumber"));
			// Invalidating through the shared list rather than through the local variable is what
			// empties every cache that joined it.
			caches.ForEach(c => c.InvalidateAll());
			Console.WriteLine("Cache after InvalidateAll: {0}", cache.GetDataObject("Sales", 1) == null ? "empty" : "not empty");

			// Record locking.
			DataObjectSafe safe = new DataObjectSafe();
			// User 10 takes the lock. With the fourth argument false, a refused attempt throws
			// instead of returning false.
			safe.AcquireLock("Invoice", 1, 10, false, false);
			try
			{
				// User 20 asks for the same type name and key while user 10 holds it, so this
				// throws, and the exception names user 10 as owner.
				safe.AcquireLock("Invoice", 1, 20, false, false);
			}
			catch (RecordLockException ex)
			{
				Console.WriteLine("Lock: user 20 refused: {0} Owner {1} since {2:T}", ex.Message, ex.OwnerUserID, ex.OwnerSince);
			}
			// Only a release by the owner frees the lock; the tests show that a release by another
			// user leaves it held.
			safe.ReleaseLock("Invoice", 1, 10);
			// Prints True, because the lock is free once user 10 has released it.
			Console.WriteLine("Lock: after release user 20 gets it: {0}", safe.AcquireLock("Invoice", 1, 20, false, false));

			// A licence exception through serialization.
			LicenceExpiryException expiry = new LicenceExpiryException("The licence has expired.") { Licence = new DOLicence { Version = 2 } };
			// DOLicence is given as a known type so the serializer can write and read the licence
			// object the exception carries.
			DataContractSerializer serializer = new DataContractSerializer(typeof(LicenceExpiryException), new[] { typeof(DOLicence) });
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, expiry);
			// The stream has to be rewound after writing, or ReadObject would start at its end and
			// find nothing.
			stream.Position = 0;
			LicenceExpiryException copy = (LicenceExpiryException)serializer.ReadObject(stream);
			Console.WriteLine("Licence: {0} Licence version {1}", copy.Message, copy.Licence.Version);

			// Resetting the audit fields.
			DOInvoice invoice = new DOInvoice { CreatedBy = 10, CreatedDate = DateTime.Now, UpdatedBy = 20, UpdatedDate = DateTime.Now, Version = 3, AuditNumber = 77 };
			// The tests expect the user IDs and version to become 0, both dates to become
			// GlobalConstants.MinimumDate, and AuditNumber to become 0 because DOInvoice
			// implements IAuditNumber.
			invoice.ReinitializeDOBase();
			Console.WriteLine("Reset: created by {0} on {1:d}, updated by {2} on {3:d}, version {4}, audit number {5}",
				invoice.CreatedBy, invoice.CreatedDate, invoice.UpdatedBy, invoice.UpdatedDate, invoice.Version, invoice.AuditNumber);

			// Events.
			EventHandler<DataObjectEventArgs> saved = (sender, e) => Console.WriteLine("Event: saved a {0}", e.DataObject.GetType().Name);
			saved(null, new DataObjectEventArgs(invoice));
			// The handler sets Handled on the shared args object, so the caller sees True after
			// the call.
			EventHandler<HandledEventArgs> closing = (sender, e) => e.Handled = true;
			HandledEventArgs closingArgs = new HandledEventArgs(false);
			closing(null, closingArgs);
			Console.WriteLine("Event: handled {0}", closingArgs.Handled);

			// Sorting.
			DataTable table = new DataTable();
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("MTDAmount", typeof(decimal));
			table.Columns.Add("YTDAmount", typeof(decimal));
			table.Rows.Add("North", 50m, 900m);
			table.Rows.Add("South", 120m, 400m);
			table.Rows.Add("East", 80m, 1500m);
			// The rows are copied into a list because a DataRowCollection cannot be sorted in
			// place.
			List<DataRow> rows = table.Rows.Cast<DataRow>().ToList();
			// Largest first, so MTD amounts of 120, 80 and 50 give South, East, North; the YTD
			// sort then gives East (1500), North (900), South (400).
			rows.Sort(new DataRowMTDAmountComparer());
			Console.WriteLine("By MTD: {0}", string.Join(", ", rows.Select(row => row["Name"])));
			rows.Sort(new DataRowYTDAmountComparer());
			Console.WriteLine("By YTD: {0}", string.Join(", ", rows.Select(row => row["Name"])));

			List<DOLookupExternal> lookups = new[] { "RET", "CORP", "GOV" }.Select(code => new DOLookupExternal { Code = code }).ToList();
			// Ordered by code, which gives CORP, GOV, RET.
			lookups.Sort(new CustomerTypeCodeComparer());
			Console.WriteLine("By code: {0}", string.Join(", ", lookups.Select(lookup => lookup.Code)));

			List<DateTime> dates = new List<DateTime> { new DateTime(2026, 9, 1), new DateTime(2025, 2, 1), new DateTime(2026, 5, 1) };
			// Ordered by month whatever the year, so Feb 2025, May 2026 and Sep 2026 come out in
			// that order.
			dates.Sort(new DateByMonthAscendingComparer());
			Console.WriteLine("By month: {0}", string.Join(", ", dates.Select(date => date.ToString("MMM yyyy"))));
		}
	}
}
