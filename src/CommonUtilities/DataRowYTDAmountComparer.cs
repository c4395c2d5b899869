/*
 * Sorts data rows by their YTDAmount column, largest first, because y is compared against x.
 * Unparsable values count as zero.
 */
using System;
using System.Collections.Generic;

using System.Data;

namespace Infusion.CommonUtilities
{
	public class DataRowYTDAmountComparer: IComparer<DataRow>
	{
		public int Compare(DataRow x, DataRow y)
		{
			Decimal xYTDAmount = 0;

			Decimal.TryParse(x["YTDAmount"].ToString(), out xYTDAmount);

			Decimal yYTDAmount = 0;

			Decimal.TryParse(y["YTDAmount"].ToString(), out yYTDAmount);

			return yYTDAmount.CompareTo(xYTDAmount);

		}
	}
}
