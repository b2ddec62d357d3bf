/*
 * Log record that adds an Application column to the proxy session column and fills it with the
 * given name, or empty when null.
 */
namespace SelneTro.Common.Logging
{
	public class ApplicationLogData : LogData
	{
		public const string APPLICATION_COLUMN_NAME = "Application";
		private static readonly string[] _additionalApplicationColumns = { APPLICATION_COLUMN_NAME };

		public ApplicationLogData(string applicationName = null, string proxySessionId = null) :
			base(proxySessionId, _additionalApplicationColumns)
		{
			this[APPLICATION_COLUMN_NAME] = applicationName ?? string.Empty;
		}
	}
}
