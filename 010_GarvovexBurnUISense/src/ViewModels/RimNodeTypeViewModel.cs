/*
 * Backs a page that offers five node-role buttons. Each command, created in InitializeViewModel,
 * records its role in the page configuration and asks for navigation to the next view without
 * validating anything. SetDefaultButtonFocus reads the stored role and raises the matching
 * IsDefault flag so the view can mark that button; it throws if the configuration is missing. The
 * other properties are title and content texts loaded once from resources during initialization.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("RimNodeTypeViewModel")]
    public class RimNodeTypeViewModel : ButtonViewModel
    {
        /// <summary>
        /// Taken from FlowTools in the constructor; ButtonPressed uses it to disable the navigation
        /// buttons before moving on.
        /// </summary>
        private readonly INavigationManager _navigationManager;
        /// <summary>
        /// Null when the supplied configuration is of another type; SetDefaultButtonFocus throws in
        /// that case, while ButtonPressed and InitializeViewModel assume it is set.
        /// </summary>
        public RimNodeTypeUIConfiguration? Configuration => _configuration as RimNodeTypeUIConfiguration;
        /// <summary>
        /// These commands are assigned in InitializeViewModel rather than in the constructor, so
        /// they stay null until initialization has run.
        /// </summary>
        public RelayCommand CompleteCommand { get; set; } = null!;
        public RelayCommand ProxyCommand { get; set; } = null!;
        public RelayCommand EngineCommand { get; set; } = null!;
        public RelayCommand SchedulerCommand { get; set; } = null!;
        public RelayCommand ProxyAndEngineCommand { get; set; } = null!;

        public bool CompleteIsDefault
        {
            get => Get(() => CompleteIsDefault);
            set => Set(() => CompleteIsDefault, value);
        }

        public bool ProxyIsDefault
        {
            get => Get(() => ProxyIsDefault);
            set => Set(() => ProxyIsDefault, value);
        }

        public bool ProxyAndEngineIsDefault
        {
            get => Get(() => ProxyAndEngineIsDefault);
            set => Set(() => ProxyAndEngineIsDefault, value);
        }

        public bool EngineIsDefault
        {
            get => Get(() => EngineIsDefault);
            set => Set(() => EngineIsDefault, value);
        }

        public bool SchedulerIsDefault
        {
            get => Get(() => SchedulerIsDefault);
            set => Set(() => SchedulerIsDefault, value);
        }

        public int EmptySpaceLeftOfRoleIcons
        {
            get => Get(() => EmptySpaceLeftOfRoleIcons);
            set => Set(() => EmptySpaceLeftOfRoleIcons, value);
        }

        public SolidColorBrush CurrentSchedulerIconBrush
        {
            get => Get(() => CurrentSchedulerIconBrush);
            set => Set(() => CurrentSchedulerIconBrush, value);
        }

        [ImportingConstructor]
        public RimNodeTypeViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            _navigationManager = flowTools.NavigationManager;
        }

        public string RimNodeTypeTitleText
        {
            get => Get(() => RimNodeTypeTitleText);
            set => Set(() => RimNodeTypeTitleText, value);
        }

        public string RimNodeTypeInfoText
        {
            get => Get(() => RimNodeTypeInfoText);
            set => Set(() => RimNodeTypeInfoText, value);
        }

        public string CompleteButtonTitleText
        {
            get => Get(() => CompleteButtonTitleText);
            set => Set(() => CompleteButtonTitleText, value);
        }

        public string CompleteButtonContentText
        {
            get => Get(() => CompleteButtonContentText);
            set => Set(() => CompleteButtonContentText, value);
        }

        public string ProxyButtonTitleText
        {
            get => Get(() => ProxyButtonTitleText);
            set => Set(() => ProxyButtonTitleText, value);
        }

        public string ProxyButtonContentText
        {
            get => Get(() => ProxyButtonContentText);
            set => Set(() => ProxyButtonContentText, value);
        }

        public string EngineButtonTitleText
        {
            get => Get(() => EngineButtonTitleText);
            set => Set(() => EngineButtonTitleText, value);
        }

        public string EngineButtonContentText
        {
            get => Get(() => EngineButtonContentText);
            set => Set(() => EngineButtonContentText, value);
        }

        public string ProxyAndEngineButtonTitleText
        {
            get => Get(() => ProxyAndEngineButtonTitleText);
            set => Set(() => ProxyAndEngineButtonTitleText, value);
        }

        public string ProxyAndEngineButtonContentText
        {
            get => Get(() => ProxyAndEngineButtonContentText);
            set => Set(() => ProxyAndEngineButtonContentText, value);
        }

        public string SchedulerButtonTitleText
        {
            get => Get(() => SchedulerButtonTitleText);
            set => Set(() => SchedulerButtonTitleText, value);
        }

        public string SchedulerButtonContentText
        {
            get => Get(() => SchedulerButtonContentText);
            set => Set(() => SchedulerButtonContentText, value);
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            // Commands and texts are created only after base initialization; the product name from
            // Configuration is inserted into the complete and proxy content texts with
            // string.Format.
            base.InitializeViewModel(configuration);
            // Each command passes its own role to ButtonPressed, and its can-execute check always
            // returns true, so no button is disabled by the command itself.
            CompleteCommand = new RelayCommand(() => ButtonPressed(RimNodeTypeEnum.Complete), () => true);
            ProxyCommand = new RelayCommand(() => ButtonPressed(RimNodeTypeEnum.Proxy), () => true);
            EngineCommand = new RelayCommand(() => ButtonPressed(RimNodeTypeEnum.Engine), () => true);
            SchedulerCommand = new RelayCommand(() => ButtonPressed(RimNodeTypeEnum.Scheduler), () => true);
            ProxyAndEngineCommand = new RelayCommand(() => ButtonPressed(RimNodeTypeEnum.ProxyAndEngine), () => true);
            EmptySpaceLeftOfRoleIcons = 30;
            
            RimNodeTypeTitleText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_TITLE");
            RimNodeTypeInfoText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_INFO");
            CompleteButtonTitleText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_COMPLETE_BUTTON_TITLE");
            CompleteButtonContentText = string.Format(ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_COMPLETE_BUTTON_CONTENT"),Configuration.ProductConfiguration.ProductName);
            ProxyButtonTitleText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_PROXY_BUTTON_TITLE");
            ProxyButtonContentText = string.Format(ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_PROXY_BUTTON_CONTENT"),Configuration.ProductConfiguration.ProductName);
            EngineButtonTitleText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_ENGINE_BUTTON_TITLE");
            EngineButtonContentText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_ENGINE_BUTTON_CONTENT");
            ProxyAndEngineButtonTitleText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_PROXY_AND_ENGINE_BUTTON_TITLE");
            ProxyAndEngineButtonContentText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_PROXY_AND_ENGINE_BUTTON_CONTENT");
            SchedulerButtonTitleText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_SCHEDULER_BUTTON_TITLE");
            SchedulerButtonContentText = ResourceHandler.GetStringResource("RIM_NODE_TYPE_VIEW_SCHEDULER_BUTTON_CONTENT");
        }

        /// <summary>
        /// Sets to true the single IsDefault flag that matches the stored role and leaves the other
        /// flags as they are. Example: a stored Engine role sets only EngineIsDefault.
        /// </summary>
        public void SetDefaultButtonFocus()
        {
            if (Configuration == null)
            {
                throw new NullReferenceException("Unable to find the configuration. Make sure the view model has been initialized.");
            }

            switch (Configuration.RimNodeType)
            {
                case RimNodeTypeEnum.Complete:
                    CompleteIsDefault = true;
                    break;
                case RimNodeTypeEnum.Scheduler:
                    SchedulerIsDefault = true;
                    break;
                case RimNodeTypeEnum.Engine:
                    EngineIsDefault = true;
                    break;
                case RimNodeTypeEnum.Proxy:
                    ProxyIsDefault = true;
                    break;
                case RimNodeTypeEnum.ProxyAndEngine:
                    ProxyAndEngineIsDefault = true;
                    break;
                // The enum's default value selects no button. Any value not listed here throws
                // ArgumentOutOfRangeException.
                case default(RimNodeTypeEnum):
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Logs the chosen role, disables the navigation buttons, stores the role in Configuration
        /// and then raises navigation to Next, so the stored value is in place before the
        /// navigation message goes out.
        /// </summary>
        private void ButtonPressed(RimNodeTypeEnum rimNodeTypeEnum)
        {
            //We dint want to do and validation in the view model so just display the next view
            Logger.AppendToLog($"{rimNodeTypeEnum} pressed.");
            _navigationManager.DisableButtons();
            Configuration!.RimNodeType = rimNodeTypeEnum;
            MessageHelper.RaiseNavigateTo(ButtonEnum.Next);
        }
    }
}
