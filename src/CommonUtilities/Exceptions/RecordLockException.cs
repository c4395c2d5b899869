using System;

namespace Infusion.CommonUtilities.Exceptions
{
	/// <summary>
	/// Thrown when a record is locked by another user: which record, and who has held it since when.
	/// </summary>
	public class RecordLockException : InfusionException
	{
		#region Constructors

		public RecordLockException(string message)
			: base(message)
		{
		}

		#endregion

		#region Public Properties

		public string TypeName
		{
			get;
			set;
		}

		public object Key
		{
			get;
			set;
		}

		public int UserID
		{
			get;
			set;
		}

		public int OwnerUserID
		{
			get;
			set;
		}

		public DateTime OwnerSince
		{
			get;
			set;
		}

		#endregion
	}
}
