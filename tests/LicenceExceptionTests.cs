/*
 * Checks that a LicenceExpiryException keeps its message and licence through data-contract
 * serialization. It also checks that XML with the Licence element removed still reads back, with a
 * null licence. The helper writes the exception to XML, can edit that XML, and then reads it back.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Infusion.BusinessUtilities.Exceptions;
using Infusion.DataObjects;
using Xunit;

namespace Infusion.Tests
{
	public class LicenceExceptionTests
	{
		/// <summary>
		/// DOLicence is a known type so the licence carried by the exception can be written and
		/// read back.
		/// </summary>
		private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(LicenceExpiryException), new[] { typeof(DOLicence) });

		[Fact]
		public void LicenceSurvivesASerializationRoundTrip()
		{
			LicenceExpiryException original = new LicenceExpiryException("Expired");
			original.Licence = new DOLicence { Version = 3 };

			LicenceExpiryException copy = RoundTrip(original, null);

			Assert.Equal("Expired", copy.Message);
			Assert.Equal(3, copy.Licence.Version);
		}

		[Fact]
		public void DataWithoutALicenceEntryStillReadsBack()
		{
			LicenceExpiryException original = new LicenceExpiryException("Expired");
			original.Licence = new DOLicence();

			LicenceExpiryException copy = RoundTrip(original, "Licence");

			Assert.Equal("Expired", copy.Message);
			// A missing Licence element is expected to read back as a null licence rather than
			// cause an error.
			Assert.Null(copy.Licence);
		}

		/// <summary>
		/// Writes the exception, drops the named entry from the data if one is given, and reads it back.
		/// </summary>
		private static LicenceExpiryException RoundTrip(LicenceExpiryException exception, string entryToDrop)
		{
			MemoryStream stream = new MemoryStream();
			serializer.WriteObject(stream, exception);
			// The stream is rewound so XElement.Load reads the whole document just written.
			stream.Position = 0;
			XElement data = XElement.Load(stream);
			if (entryToDrop != null)
			{
				data.Element(entryToDrop).Remove();
			}
			// The exception is read from the edited XML tree, not from the original stream, so any
			// removed element is absent.
			return (LicenceExpiryException)serializer.ReadObject(data.CreateReader());
		}
	}
}
