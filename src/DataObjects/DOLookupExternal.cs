namespace Infusion.DataObjects
{
	/// <summary>
	/// A lookup item identified by its code.
	/// </summary>
	public class DOLookupExternal : DOBase
	{
		#region Public Properties

		public string Code
		{
			get;
			set;
		}

		#endregion
	}
}
