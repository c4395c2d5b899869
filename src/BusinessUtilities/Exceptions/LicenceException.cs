/*
 * Serializable exceptions raised for licence problems. LicenceException carries a DOLicence: it
 * writes the licence into the serialized data under "Licence" and reads it back when the exception
 * is rebuilt. The limit, expiry, not-found and server exceptions inherit that behaviour. The grace
 * and read-only exceptions derive from GlobalException instead, so a catch of LicenceException
 * does not catch them, and each has its own Licence property.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using Infusion.BusinessUtilities;
using Infusion.BusinessUtilities.Caching;
using Infusion.DataObjects;
using Infusion.CommonUtilities;
using Infusion.CommonUtilities.Exceptions;

namespace Infusion.BusinessUtilities.Exceptions
{
	[Serializable]
	public class LicenceException : InfusionException
	{
		/// <summary>
		/// Adds the licence after the base fields, under the same "Licence" name that the
		/// deserializing constructor reads. Renaming either side breaks the round trip.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			base.GetObjectData(info, ctxt);
			info.AddValue("Licence", this.Licence);
		}

		protected LicenceException(SerializationInfo info, StreamingContext context) 
			:base(info, context)
		{
			try
			{
				// GetValue throws when there is no "Licence" entry or when the value cannot be
				// read as DOLicence. The catch lets the rest of the exception rebuild anyway, with
				// Licence left null.
				Licence = (DOLicence)info.GetValue("Licence", typeof(DOLicence));
			}
			catch
			{
				//Needed for backward compatibility of exceptions sent from older clients
			}
		}
		public LicenceException(string message)
			: base(message)
		{
		}

		public LicenceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Null unless the raiser sets it after construction, because no constructor takes a
		/// licence.
		/// </summary>
		public DOLicence Licence
		{
			get;
			set;
		}
	}

	[Serializable]
	public class LicenceLimitException : LicenceException
	{
		/// <summary>
		/// The base constructor restores Licence, so the subclasses need no serialization code of
		/// their own.
		/// </summary>
		protected LicenceLimitException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public LicenceLimitException(string message)
			: base(message)
		{
		}

		public LicenceLimitException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

	}

	[Serializable]
	public class LicenceGraceException : GlobalException
	{
		protected LicenceGraceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public LicenceGraceException(string message)
			: base(message)
		{
		}

		public LicenceGraceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public DOLicence Licence
		{
			get;
			set;
		}
	}

	[Serializable]
	public class LicenceExpiryException : LicenceException
	{
		protected LicenceExpiryException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public LicenceExpiryException(string message)
			: base(message)
		{
		}

		public LicenceExpiryException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

	}

	[Serializable]
	public class LicenceNotFoundException : LicenceException
	{
		protected LicenceNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public LicenceNotFoundException(string message)
			: base(message)
		{
		}

		public LicenceNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

	}

	[Serializable]
	public class LicenceReadOnlyException : GlobalException
	{
		protected LicenceReadOnlyException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public LicenceReadOnlyException(string message)
			: base(message)
		{
		}

		public LicenceReadOnlyException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public DOLicence Licence
		{
			get;
			set;
		}
	}

	[Serializable]
	public class LicenceServerException : LicenceException
	{
		protected LicenceServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public LicenceServerException(string message)
			: base(message)
		{
		}

		public LicenceServerException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

	}
}
