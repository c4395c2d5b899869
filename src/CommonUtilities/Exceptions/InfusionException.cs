/*
 * Serves as the base of the system's own exceptions, with the three usual constructors. The
 * protected one that takes SerializationInfo and StreamingContext lets the runtime rebuild derived
 * exceptions during serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Infusion.CommonUtilities.Exceptions
{
	/// <summary>
	/// The base of the system's own exceptions.
	/// </summary>
	[Serializable]
	public class InfusionException : Exception
	{
		#region Constructors

		protected InfusionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public InfusionException(string message)
			: base(message)
		{
		}

		public InfusionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		#endregion
	}
}
