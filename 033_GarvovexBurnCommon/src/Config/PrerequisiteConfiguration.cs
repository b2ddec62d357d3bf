/*
 * Holds a prerequisite view's title, information text and list of validation messages, passing its
 * dependencies to BaseViewConfiguration.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class PrerequisiteConfiguration : BaseViewConfiguration
    {
        public PrerequisiteConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration,
                                         ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Created empty so that a view with no failed checks sees zero messages, not null.
            ValidationMessageEntities = new List<ValidationMessageEntity>();
        }

        public string Title { get; set; }
        public string Information { get; set; }
        public List<ValidationMessageEntity> ValidationMessageEntities { get; set; }
    }
}
