using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Shared persistence database page: the repository database to use or install and the result
    /// of testing it.
    /// </summary>
    public class SharedPersistencePropertiesUIConfiguration : BaseViewConfiguration
    {
        public SharedPersistencePropertiesUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public bool CreateCluster { get; set; }
        public bool InstallLocalDb { get; set; }
        public bool InstallDbCheckboxIsChecked { get; set; }
        public bool DatabaseExists { get; set; }
        public string DatabaseHostname { get; set; }
        /// <summary>
        /// The port is kept as text, so it has to be parsed and range-checked, 1 to 65535, before
        /// use.
        /// </summary>
        public string DatabasePort { get; set; }
        public string DatabaseUserName { get; set; }
        public SecureString DatabaseUserPassword { get; set; }
        public SecureString ConfirmPassword { get; set; }
        public string ValidationMessage { get; set; }
        public string ConnectionValidationMessage { get; set; }
        public ConnectionTestResultEnum ConnectionTestResult { get; set; }
        /// <summary>
        /// The three Missing flags start false and stay so until something sets them.
        /// </summary>
        public bool HybridDbMissing { get; set; }
        public bool QsMQDbMissing { get; set; }
        public bool LicensesDbMissing { get; set; }
    }
}
