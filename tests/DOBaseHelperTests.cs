/*
 * Checks that ReinitializeDOBase resets each audit field of a DOBase, and also the audit number
 * when the object implements IAuditNumber.
 */
using System;
using Infusion.BusinessUtilities.ExtensionMethods;
using Infusion.CommonUtilities;
using Infusion.DataObjects;
using Xunit;

namespace Infusion.Tests
{
	public class DOBaseHelperTests
	{
		/// <summary>
		/// A caller's data object with an audit number.
		/// </summary>
		private class AuditedObject : DOBase, IAuditNumber
		{
			public int AuditNumber
			{
				get;
				set;
			}
		}

		[Fact]
		public void ReinitializeDOBaseResetsEveryAuditField()
		{
			// Every field starts with a value other than its reset value, so each assertion below
			// shows a real change.
			AuditedObject obj = new AuditedObject { UpdatedBy = 1, UpdatedDate = DateTime.Now, CreatedBy = 2, CreatedDate = DateTime.Now, Version = 3, AuditNumber = 4 };

			obj.ReinitializeDOBase();

			Assert.Equal(0, obj.UpdatedBy);
			// Dates are reset to GlobalConstants.MinimumDate rather than DateTime.MinValue.
			Assert.Equal(GlobalConstants.MinimumDate, obj.UpdatedDate);
			Assert.Equal(0, obj.CreatedBy);
			Assert.Equal(GlobalConstants.MinimumDate, obj.CreatedDate);
			Assert.Equal(0, obj.Version);
			Assert.Equal(0, obj.AuditNumber);
		}
	}
}
