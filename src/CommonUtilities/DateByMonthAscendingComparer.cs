/*
 * Orders dates ascending by calendar month alone, so March of different years compares equal.
 */
using System;
using System.Collections.Generic;

namespace Infusion.CommonUtilities
{
	public class DateByMonthAscendingComparer : IComparer<DateTime>
	{
		public int Compare(DateTime x, DateTime y)
		{
			return x.Month.CompareTo(y.Month);

		}
	}
}
