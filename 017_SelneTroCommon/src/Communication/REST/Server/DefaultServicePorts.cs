/*
 * Default TCP ports for the platform's services, as compile-time constants. Some names share a
 * value, per the inline notes: 4242 serves the API, configuration, SSL ping and rules entries, and
 * 4444 serves setup and status.
 */
namespace SelneTro.Common.Communication.REST.Server
{
	public static class DefaultServicePorts
	{
        /// <summary>
        /// Because these are const, assemblies that reference them compile the numbers in, so
        /// changing a value needs those assemblies rebuilt.
        /// </summary>
        public const int APP_MIGRATION_SERVICE = 4545;
		// websocket server
		public const int REPOSITORY_WEBSOCKET_SERVER = 4239;
		public const int REPOSITORY_TEST_SERVICE = 4240;
		public const int REPOSITORY_SYNC = 4241;
		public const int REPOSITORY_API_SERVICE = 4242;
		public const int REPOSITORY_CONFIGURATION_SERVICE = 4242;//share port for internal user access
		public const int REPOSITORY_SSL_PING_SERVICE = 4242;
        public const int REPOSITORY_RULES_SERVICE = 4242;//share port for rule check from qix-engine
		public const int REPOSITORY_SETUP_SERVICE = 4444;
        public const int REPOSITORY_STATUS_SERVICE = 4444;//share port for status check
        public const int REPOSITORY_CERTIFICATE_PASSWORD_VERIFICATION_SERVICE = 4570;
		public const int SCHEDULER_SERVICE_MASTER = 5050;
		public const int SCHEDULER_SERVICE_SLAVE = 5151;
		public const int SCHEDULER_MONITORING = 5252;
		public const int ENGINE_SERVICE = 4747;
		public const int PROXY_SERVICE = 4243;
		public const int PROXY_TEST_SERVICE = 4245;
        public const int DATAPREP_SERVICE = 4949;
        public const int CHART_SHARING_SERVICE = 4555;
        public const int PRINTING_SERVICE = 4899;
        public const int BROKER_SERVICE = 4900;
        public const int LICENSE_SERVICE = 9200;

    }
}
