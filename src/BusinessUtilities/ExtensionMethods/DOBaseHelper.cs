/*
 * Extension method that resets a data object's audit fields: both user ids and Version become 0,
 * and both dates become GlobalConstants.MinimumDate.
 */
using System;

using Infusion.DataObjects;
using Infusion.CommonUtilities;

namespace Infusion.BusinessUtilities.ExtensionMethods
{
    public static class DOBaseHelper
    {
        #region Public Methods

        /// <summary>
        /// Reinitializes the specified DO to default values.
        /// </summary>
        public static void ReinitializeDOBase(this DOBase obj)
        {
            obj.UpdatedBy = 0;
            obj.UpdatedDate = GlobalConstants.MinimumDate;
            obj.CreatedBy = 0;
            obj.CreatedDate = GlobalConstants.MinimumDate;
            obj.Version = 0;

            // The type check keeps other objects working, since only objects implementing
            // IAuditNumber have an AuditNumber to zero.
            if (obj is IAuditNumber)
            {
                (obj as IAuditNumber).AuditNumber = 0;
            }

        }

        #endregion
    }
}
