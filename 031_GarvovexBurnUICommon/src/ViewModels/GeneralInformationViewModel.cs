/*
 * Fills a general-information page from its configuration, copying title and two information texts
 * and hiding the second text when it is empty.
 */
using System.ComponentModel.Composition;
using System.Windows;

using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("GeneralInformationViewModel")]
    public class GeneralInformationViewModel : ButtonViewModel
    {
        #region Properties
        public GeneralInfoUiConfig Configuration => _configuration as GeneralInfoUiConfig;

        public string Title
        {
            get
            {
                return Get(() => Title);
            }
            set
            {
                Set(() => Title, value);
            }
        }

        public string Information
        {
            get
            {
                return Get(() => Information);
            }
            set
            {
                Set(() => Information, value);
            }
        }

        public string Information2
        {
            get
            {
                return Get(() => Information2);
            }
            set
            {
                Set(() => Information2, value);
            }
        }

        public Visibility Information2Visibility
        {
            get
            {
                return Get(() => Information2Visibility);
            }
            set
            {
                Set(() => Information2Visibility, value);
            }
        }
        #endregion

        #region ctor
        [ImportingConstructor]
        public GeneralInformationViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }
        #endregion

        /// <summary>
        /// The base call must come first because Configuration is derived from the configuration
        /// stored by the base class.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            Title = Configuration.Title;
            Information = Configuration.Information;
            Information2 = Configuration.Information2;

            // Example: an Information2 of null or "" collapses the second block; any other text
            // shows it.
            Information2Visibility = string.IsNullOrEmpty(Information2) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
