using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Page for the superuser password of a new repository database.
    /// </summary>
    public class NewDatabaseUIConfiguration : BaseViewConfiguration
    {
        public NewDatabaseUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        /// <summary>
        /// Both are null until typed; SecureStringExtensions.IsEqualTo counts two nulls as equal.
        /// </summary>
        public SecureString DatabasePassword { get; set; }
        public SecureString PasswordVerification { get; set; }
        public string ValidationMessage { get; set; }
    }
}
