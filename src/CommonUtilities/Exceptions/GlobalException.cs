using System;
using System.Runtime.Serialization;

namespace Infusion.CommonUtilities.Exceptions
{
	/// <summary>
	/// A system-wide exception. A catch of LicenceException does not catch its subclasses.
	/// </summary>
	[Serializable]
	public class GlobalException : InfusionException
	{
		#region Constructors

		protected GlobalException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public GlobalException(string message)
			: base(message)
		{
		}

		public GlobalException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		#endregion
	}
}
