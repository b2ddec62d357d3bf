/*
 * Repair page configuration that adds only a Product value to GeneralInformationConfiguration; the
 * constructor sets nothing, so Product keeps the enum's default until assigned.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class RepairUIConfiguration : GeneralInformationConfiguration
    {
        public RepairUIConfiguration(IResourceHandler resourceHandler,
            ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup) : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public ProductEnum Product { get; set; }
    }
}
