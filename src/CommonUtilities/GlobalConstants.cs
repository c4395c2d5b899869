using System;

namespace Infusion.CommonUtilities
{
	public static class GlobalConstants
	{
		#region Public Fields

		/// <summary>
		/// The date that a never-saved object carries: the earliest that a SQL Server datetime holds.
		/// </summary>
		public static readonly DateTime MinimumDate = new DateTime(1753, 1, 1);

		#endregion
	}
}
