using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Page for the passwords of a new local logging database.
    /// </summary>
    public class NewLoggingDatabaseUIConfiguration : BaseViewConfiguration
    {
        public NewLoggingDatabaseUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public string LocalHostname { get; set; }
        public bool DbIsOpen { get; set; }
        /// <summary>
        /// Writer and reader each have a password and a verification; all four are null until set,
        /// and IsEqualTo counts two nulls as equal.
        /// </summary>
        public SecureString QLogsWriterPassword { get; set; }
        public SecureString QLogsWriterPasswordVerification { get; set; }
        public SecureString QLogsReaderPassword { get; set; }
        public SecureString QLogsReaderPasswordVerification { get; set; }
    }
}
