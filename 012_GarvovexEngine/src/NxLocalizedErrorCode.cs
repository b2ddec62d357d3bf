namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum NxLocalizedErrorCode
	{
		LOCERR_GENERIC_OK = 0,
		LOCERR_APP_CREATE_FAILED,
	}
}
