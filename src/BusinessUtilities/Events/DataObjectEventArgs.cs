/*
 * Event arguments that carry one data object to handlers. The parameterless constructor leaves the
 * object null, and the property can be set later.
 */
using Infusion.DataObjects;
using System;


namespace Infusion.BusinessUtilities.Events
{
	public class DataObjectEventArgs : EventArgs
	{
		#region Private Properties

		private DOBase _dataObject = null;

		#endregion

		#region ctor

		public DataObjectEventArgs()
		{
		}

		public DataObjectEventArgs(DOBase dataObject)
		{
			DataObject = dataObject;
		}

		#endregion

		#region Public Properties

		public DOBase DataObject
		{
			get
			{
				return _dataObject;
			}
			set
			{
				_dataObject = value;
			}
		}

		#endregion
	}
}
