using System;

namespace Infusion.DataObjects
{
	/// <summary>
	/// The licence that a licence exception concerns.
	/// </summary>
	[Serializable]
	public class DOLicence : DOBase
	{
	}
}
