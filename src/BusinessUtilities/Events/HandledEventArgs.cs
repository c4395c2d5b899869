/*
 * Event arguments carrying a single changeable Handled flag. The raiser must supply its starting
 * value through the only constructor.
 */
using System;

namespace Infusion.BusinessUtilities.Events
{
	public class HandledEventArgs : EventArgs
	{
		#region Private Fields
		private bool handled;
		#endregion

		#region Constructors
		public HandledEventArgs(bool defaultHandledValue) : 
			base()
		{
			this.handled = defaultHandledValue;
		}
		#endregion

		#region Properties
		public bool Handled
		{
			get
			{
				return this.handled;
			}
			set
			{
				this.handled = value;
			}
		}
		#endregion
	}
}
