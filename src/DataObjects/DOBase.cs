using System;

namespace Infusion.DataObjects
{
	/// <summary>
	/// The base of every data object: the audit fields that each record carries.
	/// </summary>
	[Serializable]
	public class DOBase
	{
		#region Public Properties

		public int UpdatedBy
		{
			get;
			set;
		}

		public DateTime UpdatedDate
		{
			get;
			set;
		}

		public int CreatedBy
		{
			get;
			set;
		}

		public DateTime CreatedDate
		{
			get;
			set;
		}

		public int Version
		{
			get;
			set;
		}

		#endregion
	}
}
