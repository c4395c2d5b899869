/*
 * Sorts data rows by their MTDAmount column, largest first. A value that does not parse as a
 * decimal counts as zero.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Infusion.CommonUtilities
{
	public class DataRowMTDAmountComparer : IComparer<DataRow>
	{
		public int Compare(DataRow x, DataRow y)
		{
			Decimal xMTDAmount =0;
			Decimal.TryParse(x["MTDAmount"].ToString(), out xMTDAmount);

			Decimal yMTDAmount = 0;
			Decimal.TryParse(y["MTDAmount"].ToString(), out yMTDAmount);

			return yMTDAmount.CompareTo(xMTDAmount);

		}
	}
}
