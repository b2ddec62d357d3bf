/*
 * An exported MEF view model fills a website selection view from a WebsiteUiConfig.
 * InitializeViewModel loads the title and description resources, copies the configured website
 * list into the observable Websites collection, and sets the selected index. That index is the
 * case-insensitive position of the configured selected website, or -1 when it is not found.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("WebsiteViewModel")]
    public class WebsiteViewModel : ButtonViewModel
    {
        #region Properties

        public ObservableCollection<string> Websites { get; private set; }

        /// <summary>
        /// A typed view of the base configuration, which is null when that configuration is not a
        /// WebsiteUiConfig.
        /// </summary>
        public WebsiteUiConfig Configuration => _configuration as WebsiteUiConfig;

        public string TitleText
        {
            get { return Get(() => TitleText); }
            set { Set(() => TitleText, value); }
        }

        public string DescriptionText
        {
            get { return Get(() => DescriptionText); }
            set { Set(() => DescriptionText, value); }
        }

        public int WebsitesSelectionIndex
        {
            get { return Get(() => WebsitesSelectionIndex); }
            set { Set(() => WebsitesSelectionIndex, value); }
        }

        #endregion

        [ImportingConstructor]
        public WebsiteViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            Websites = new ObservableCollection<string>();
        }
        
        public override void InitializeViewModel(IUiConfig configuration)
        {
            // The base call comes first so that Configuration resolves before it is read below.
            base.InitializeViewModel(configuration);

            TitleText = FlowTools.ResourceHandler.GetStringResource("WEBSITE_VIEW_TITLE");
            DescriptionText = FlowTools.ResourceHandler.GetStringResource("WEBSITE_VIEW_DESCRIPTION");

            List<string> websites = Configuration.Websites;
            // When the configured list is null, Websites keeps whatever it already holds.
            if (websites != null)
            {
                // Clearing before AddRange stops a second initialisation from appending duplicate
                // entries.
                Websites.Clear();
                Websites.AddRange(websites);
            }

            WebsitesSelectionIndex = GetSelectedWebsiteIndex(Configuration.SelectedWebsite);
        }

        public int GetSelectedWebsiteIndex(string requestedWebsite)
        {
            string selectedWebsite = string.Empty;

            if (Websites != null)
            {
                // The match ignores case and returns the stored spelling. For example, a request
                // of "SITE-A" finds the entry "site-a", and IndexOf then looks up that stored
                // string.
                selectedWebsite = Websites.FirstOrDefault(x => x.Equals(requestedWebsite, StringComparison.InvariantCultureIgnoreCase));
            }

            // This returns -1, meaning no selection, when the request is null, when nothing
            // matches, or when the match is an empty string.
            if (string.IsNullOrEmpty(selectedWebsite))
            {
                return -1;
            }

            // If the list holds duplicate entries, IndexOf returns the position of the first one.
            return Websites.IndexOf(selectedWebsite);
        }
    }
}
