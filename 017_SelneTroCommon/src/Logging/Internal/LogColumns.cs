namespace SelneTro.Common.Logging.Internal
{
	/// <summary>
	/// Column names and fill values shared by the audit log data types.
	/// </summary>
	internal static class LogColumns
	{
		public const string DESCRIPTION_HEADER = "Description";
		public const string PROXY_PACKAGE_ID_HEADER = "ProxyPackageId";
		public const string USERDIRECTORY = "UserDirectory";
		public const string USERID = "UserId";
		public const string COMMAND = "Command";

		public const string INTERNAL = "INTERNAL";
		public const string SYSTEM = "System";
		public const string ZERO = "0";
		public const string NOT_AVAILABLE_SMALL_CASE = "not available";
	}
}
