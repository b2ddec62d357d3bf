namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum SessionType
	{
		Default = 0,
		Random,
		Full,
	}
}
