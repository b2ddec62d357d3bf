/*
 * Shows the result of prerequisite checks: after initialisation it sets a localised title and
 * text, wraps each validation message of the configuration in an item view model, and shows the
 * Next button only when no message is an error. The changed button configuration is then announced
 * through the message helper.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.UI.Common.ViewModels.ItemControl;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("PrerequisiteViewModel")]
    public class PrerequisiteViewModel : ButtonViewModel
    {
        #region Properties

        /// <summary>
        /// Reads the configuration stored by InitializeViewModel, so it is null before that call.
        /// </summary>
        public PrerequisiteUiConfig Configuration { get => _configuration as PrerequisiteUiConfig; }

        public string Title
        {
            get { return Get(() => Title); }
            set { Set(() => Title, value); }
        }

        public string Information
        {
            get { return Get(() => Information); }
            set { Set(() => Information, value); }
        }

        public ObservableCollection<PrerequisiteItemViewModel> PrerequisiteItemViewModels
        {
            get { return Get(() => PrerequisiteItemViewModels); }
            set { Set(() => PrerequisiteItemViewModels, value); }
        }

        #endregion

        #region Constructor
        [ImportingConstructor]
        public PrerequisiteViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }
        #endregion

        public override void InitializeViewModel(IUiConfig configuration)
        {
            // The base call must come first because the steps below read Configuration from the
            // stored configuration.
            base.InitializeViewModel(configuration);
            Title = FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_VIEW_TITLE");
            Information = FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_VIEW_INFORMATION");
            RetrieveValidationResultEntires();
            SetNextButtonVisibility();          
        }

        private void RetrieveValidationResultEntires()
        {
            // A new collection per initialisation replaces any earlier list instead of appending
            // to it.
            PrerequisiteItemViewModels = new ObservableCollection<PrerequisiteItemViewModel>();
            foreach (ValidationMessageEntity validationMessageEntity in Configuration.ValidationMessageEntities)
                PrerequisiteItemViewModels.Add(new PrerequisiteItemViewModel(FlowTools, validationMessageEntity));
        }

        private void SetNextButtonVisibility()
        {
            // For example one warning and one error leave Next collapsed; only warnings, or no
            // messages at all, make it visible.
            Configuration.ButtonConfig.Next = Configuration.ValidationMessageEntities.Any(x => x.MessageType == MessageTypeEnum.Error) ? VisibilityEnum.Collapsed : VisibilityEnum.Visible;
            MessageHelper.RaiseButtonConfigChanged(Configuration.ButtonConfig);
        }
    }
}
