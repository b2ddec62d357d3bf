/*
 * Settings for a website selection view.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class WebsiteUiConfig : BaseUiConfig
    {
        public WebsiteUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            // The selected site starts as the first list entry, so at construction the selection
            // matches an item in the two-entry list.
            SelectedWebsite = "the default site";
            Websites = new List<string>
            {
                SelectedWebsite,
                "some other site"
            };
        }

        public string SelectedWebsite { get; set; }

        public List<string> Websites { get; set; }
    }
}
