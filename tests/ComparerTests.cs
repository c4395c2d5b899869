/*
 * Checks the expected orderings of the four comparers: amount comparers put the largest first, the
 * code comparer orders lookups by code, and the month comparer ignores the year.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infusion.CommonUtilities;
using Infusion.DataObjects;
using Xunit;

namespace Infusion.Tests
{
	public class ComparerTests
	{
		[Fact]
		public void AmountComparersPutTheLargestFirstAndANonNumberAsZero()
		{
			DataTable table = new DataTable();
			table.Columns.Add("MTDAmount", typeof(string));
			table.Columns.Add("YTDAmount", typeof(string));
			foreach (string amount in new[] { "5", "-3", "n/a", "10.5" })
			{
				table.Rows.Add(amount, amount);
			}
			// A value that is not a number is expected to count as zero, so it sorts between 5 and
			// -3: 10.5 > 5 > 0 > -3.
			string[] expected = { "10.5", "5", "n/a", "-3" };

			// OrderBy with the row itself as key hands each pair of rows straight to the comparer.
			Assert.Equal(expected, table.Rows.Cast<DataRow>().OrderBy(row => row, new DataRowMTDAmountComparer()).Select(row => (string)row["MTDAmount"]));
			Assert.Equal(expected, table.Rows.Cast<DataRow>().OrderBy(row => row, new DataRowYTDAmountComparer()).Select(row => (string)row["YTDAmount"]));
		}

		[Fact]
		public void CustomerTypeCodeComparerSortsByCode()
		{
			List<DOLookupExternal> lookups = new[] { "RET", "CORP", "GOV" }.Select(code => new DOLookupExternal { Code = code }).ToList();

			lookups.Sort(new CustomerTypeCodeComparer());

			Assert.Equal(new[] { "CORP", "GOV", "RET" }, lookups.Select(lookup => lookup.Code));
		}

		[Fact]
		public void DateByMonthAscendingComparerPutsJanuaryFirstWhateverTheYear()
		{
			List<DateTime> dates = new List<DateTime> { new DateTime(2020, 11, 5), new DateTime(2024, 1, 20), new DateTime(2019, 7, 1), new DateTime(2023, 3, 9) };

			dates.Sort(new DateByMonthAscendingComparer());

			// The sorted years come out as 2024, 2023, 2019, 2020, which shows that only the month
			// decides the order.
			Assert.Equal(new[] { 1, 3, 7, 11 }, dates.Select(date => date.Month));
		}
	}
}
