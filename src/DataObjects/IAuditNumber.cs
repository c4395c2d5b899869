namespace Infusion.DataObjects
{
	/// <summary>
	/// A data object that carries an audit number.
	/// </summary>
	public interface IAuditNumber
	{
		int AuditNumber
		{
			get;
			set;
		}
	}
}
