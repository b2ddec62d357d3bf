using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Page for the password of an existing repository database, or of the dump file to restore.
    /// </summary>
    public class ExistingDatabaseUIConfiguration : BaseViewConfiguration
    {
        public ExistingDatabaseUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public SecureString DatabasePassword { get; set; }
        public bool IsDump { get; set; }
        public string ValidationMessage { get; set; }
    }
}
