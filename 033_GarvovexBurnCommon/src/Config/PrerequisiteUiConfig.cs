/*
 * Settings for a prerequisites view: a title, information text about the requirements, and a list
 * of validation messages.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class PrerequisiteUiConfig : BaseUiConfig
    {
        public PrerequisiteUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            // Created empty so callers can append messages without checking for null.
            ValidationMessageEntities = new List<ValidationMessageEntity>();
        }

        public string Title { get; set; }

        /// <summary>
        /// Information about the possible requirements that need to be met
        /// </summary>
        public string Information { get; set; }

        public List<ValidationMessageEntity> ValidationMessageEntities { get; set; }
    }
}
