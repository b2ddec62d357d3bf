using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Page for connecting to an existing logging database.
    /// </summary>
    public class ExistingLoggingDatabaseUIConfiguration : BaseViewConfiguration
    {
        public ExistingLoggingDatabaseUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public string LoggingDbHostname { get; set; }
        /// <summary>
        /// Port is held as entered text.
        /// </summary>
        public string LoggingDbPort { get; set; }
        /// <summary>
        /// Writer and reader passwords are checked apart, each with its own validation message and
        /// connection test result.
        /// </summary>
        public SecureString QLogsWriterPassword { get; set; }
        public SecureString QLogsReaderPassword { get; set; }
        public string WriterPasswordValidationMessage { get; set; }
        public string ReaderPasswordValidationMessage { get; set; }
        public ConnectionTestResultEnum WriterConnectionTestResult { get; set; }
        public ConnectionTestResultEnum ReaderConnectionTestResult { get; set; }
    }
}
