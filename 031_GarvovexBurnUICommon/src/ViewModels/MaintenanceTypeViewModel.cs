/*
 * Backs the maintenance choice page: its Modify, Repair and Uninstall commands log each press and
 * pass it on as a navigation request through MessageHelper. The constructor does no setup;
 * InitializeViewModel runs the base initialization and then Init. Init creates the commands and
 * loads the default texts from resources. When the configuration is a
 * MaintenanceTypeUIConfiguration, it also applies that configuration's visibility, enabled state,
 * title and any non-empty text overrides.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("MaintenanceTypeViewModel")]
    public class MaintenanceTypeViewModel : ButtonViewModel
    {
        
        #region Properties and fields

        /// <summary>
        /// Taken from FlowTools in Init, so it is null until InitializeViewModel has run.
        /// </summary>
        private IResourceHandler _resourceHandler;
        public RelayCommand ModifyCommand { get; set; }

        public RelayCommand RepairCommand { get; set; }

        public RelayCommand UninstallCommand { get; set; }

        /// <summary>
        /// Null when no configuration has been set or when it is of another type; Init checks this
        /// before reading it.
        /// </summary>
        public MaintenanceTypeUIConfiguration Configuration => _configuration as MaintenanceTypeUIConfiguration;
        
        public string TitleText
        {
            get => Get(() => TitleText);
            set => Set(() => TitleText, value);
        }

        public bool ModifyIsEnabled
        {
            get => Get(() => ModifyIsEnabled);
            set => Set(() => ModifyIsEnabled, value);
        }

        public bool RepairIsEnabled
        {
            get => Get(() => RepairIsEnabled);
            set => Set(() => RepairIsEnabled, value);
        }

        public bool UninstallIsEnabled
        {
            get => Get(() => UninstallIsEnabled);
            set => Set(() => UninstallIsEnabled, value);
        }

        public Visibility ModifyVisibility
        {
            get => Get(() => ModifyVisibility);
            set => Set(() => ModifyVisibility, value);
        }

        public Visibility RepairVisibility
        {
            get => Get(() => RepairVisibility);
            set => Set(() => RepairVisibility, value);
        }

        public string ModifyLargeContent
        {
            get => Get(() => ModifyLargeContent);
            set => Set(() => ModifyLargeContent, value);
        }

        public string RepairLargeContent
        {
            get => Get(() => RepairLargeContent);
            set => Set(() => RepairLargeContent, value);
        }

        public string UninstallLargeContent
        {
            get => Get(() => UninstallLargeContent);
            set => Set(() => UninstallLargeContent, value);
        }

        public string ModifyTitle
        {
            get => Get(() => ModifyTitle);
            set => Set(() => ModifyTitle, value);
        }

        public string RepairTitle
        {
            get => Get(() => RepairTitle);
            set => Set(() => RepairTitle, value);
        }

        public string UninstallTitle
        {
            get => Get(() => UninstallTitle);
            set => Set(() => UninstallTitle, value);
        }
        #endregion
        /// <summary>
        /// The commands stay null until InitializeViewModel calls Init.
        /// </summary>
        [ImportingConstructor]
        public MaintenanceTypeViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }

        /// <summary>
        /// Rebuilds the commands and texts on each InitializeViewModel call. Resource defaults are
        /// set first, and the configuration may replace them afterwards.
        /// </summary>
        private void Init()
        {
            // The predicates always return true, so whether a button can be used is driven by the
            // IsEnabled properties rather than the commands.
            ModifyCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.Modify), () => true);
            RepairCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.Repair), () => true);
            UninstallCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.Uninstall), () => true);

            _resourceHandler = FlowTools.ResourceHandler;
            ModifyLargeContent = _resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_MODIFY_BUTTON_CONTENT");
            RepairLargeContent = _resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_REPAIR_BUTTON_CONTENT");
            // Without a configuration the product name in this text is left empty; a configured
            // MaintenanceTypeUIConfiguration needs a ProductConfig.
            UninstallLargeContent = string.Format(_resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_UNINSTALL_BUTTON_CONTENT"), Configuration?.ProductConfig.ProductName);
            
            // Without a matching configuration, the visibility, enabled flags, title and button
            // titles below are never assigned.
            if (Configuration == null)
            {
                return;
            }
            
            ModifyVisibility = VisibilityMapper.GetVisibilityFromEnum(Configuration.ModifyVisibility);
            RepairVisibility = VisibilityMapper.GetVisibilityFromEnum(Configuration.RepairVisibility);
            // Only Disabled turns a choice off; any other configured value leaves it enabled.
            // Uninstall is always enabled.
            ModifyIsEnabled = !(Configuration.ModifyVisibility == VisibilityEnum.Disabled);
            RepairIsEnabled = !(Configuration.RepairVisibility == VisibilityEnum.Disabled);
            UninstallIsEnabled = true;
            // An empty or null configured title falls back to the resource title formatted with
            // the product name; a non-empty one is used as is.
            TitleText = string.IsNullOrEmpty(Configuration.TitleText) ? string.Format(_resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_DEFAULT_TITLE"), Configuration.ProductConfig.ProductName) : Configuration.TitleText;
            // Each configured text replaces its resource default only when it is non-empty, so an
            // empty value keeps the default.
            if (!string.IsNullOrEmpty(Configuration.ModifyLargeContent))
            {
                ModifyLargeContent = Configuration.ModifyLargeContent;
            }
            
            if (!string.IsNullOrEmpty(Configuration.RepairLargeContent))
            {
                RepairLargeContent = Configuration.RepairLargeContent;
            }
            
            if (!string.IsNullOrEmpty(Configuration.UninstallLargeContent))
            {
                UninstallLargeContent = Configuration.UninstallLargeContent;
            }

            // The button titles always come from resources and have no configuration override.
            ModifyTitle = _resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_MODIFY_BUTTON_TITLE");
            RepairTitle = _resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_REPAIR_BUTTON_TITLE");
            UninstallTitle = _resourceHandler.GetStringResource("MAINTENANCETYPE_VIEW_UNINSTALL_BUTTON_TITLE");
        }

        /// <summary>
        /// The main window's HandleNavigation checks requests with ButtonCanExecute, which accepts
        /// Modify, Repair and Uninstall unconditionally.
        /// </summary>
        private void ButtonPressed(ButtonEnum buttonEnum)
        {
            Logger.AppendToLog($"{buttonEnum} pressed.");
            MessageHelper.RaiseNavigateTo(buttonEnum);
        }

        /// <summary>
        /// Base initialization must run first, because Init reads the configuration through
        /// _configuration.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            Init();
        }
    }
}
