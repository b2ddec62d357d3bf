/*
 * Backs the wizard page where the user chooses between creating a new cluster and joining an
 * existing one. The page is exported to MEF under a string contract name. InitializeViewModel
 * passes the configuration to the base class, builds the two commands and fills six display
 * strings from string resources, three of them formatted with the product name. Both commands lead
 * into ButtonPressed, which logs the choice, disables the navigation buttons, stores the choice as
 * a boolean on the shared cluster configuration and raises navigation to the next page. The
 * commands stay null until InitializeViewModel has run.
 */
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Pony;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// Exported under a string contract name, so an importer must ask for exactly
    /// "ClusterViewModel" to receive this class.
    /// </summary>
    [Export("ClusterViewModel")]
    public class ClusterViewModel : ButtonViewModel
    {
        /// <summary>
        /// Taken from the flow tools in the constructor and used only to disable the buttons once a
        /// choice is made.
        /// </summary>
        private readonly INavigationManager _navigationManager;

        public RelayCommand CreateClusterCommand { get; set; }

        public RelayCommand JoinClusterCommand { get; set; }

        /// <summary>
        /// Casts the base configuration with `as`, so this returns null when the stored
        /// configuration is of another type.
        /// </summary>
        public ClusterUIConfiguration Configuration
        {
            get
            {
                return _configuration as ClusterUIConfiguration;
            }
        }

        /// <summary>
        /// Like the other five text properties, this keeps its value through the base Get/Set
        /// helpers, keyed by the property expression, and InitializeViewModel fills it once.
        /// </summary>
        public string CreateClusterButtonTitleText
        {
            get
            {
                return Get(() => CreateClusterButtonTitleText);
            }
            set
            {
                Set(() => CreateClusterButtonTitleText, value);
            }
        }

        public string JoinClusterButtonTitleText
        {
            get
            {
                return Get(() => JoinClusterButtonTitleText);
            }
            set
            {
                Set(() => JoinClusterButtonTitleText, value);
            }
        }

        public string CreateClusterButtonContentText
        {
            get
            {
                return Get(() => CreateClusterButtonContentText);
            }
            set
            {
                Set(() => CreateClusterButtonContentText, value);
            }
        }

        public string JoinClusterButtonContentText
        {
            get
            {
                return Get(() => JoinClusterButtonContentText);
            }
            set
            {
                Set(() => JoinClusterButtonContentText, value);
            }
        }

        public string ClusterTitleText
        {
            get
            {
                return Get(() => ClusterTitleText);
            }
            set
            {
                Set(() => ClusterTitleText, value);
            }
        }

        public string ClusterTooltipHelpText
        {
            get
            {
                return Get(() => ClusterTooltipHelpText);
            }
            set
            {
                Set(() => ClusterTooltipHelpText, value);
            }
        }

        [ImportingConstructor]
        public ClusterViewModel(IFlowTools flowTools, 
            IMessageHelper messageHelper) 
            : base(flowTools, 
                messageHelper)
        {
            // Kept in a field because ButtonPressed needs it later, long after construction.
            _navigationManager = flowTools.NavigationManager;
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            var productName = Configuration.ProductConfiguration.ProductName;
            // Both commands call the same handler and differ only in the enum value they pass.
            CreateClusterCommand = new RelayCommand(() => 
                ButtonPressed(ClusterChoiceEnum.CreateCluster));

            JoinClusterCommand = new RelayCommand(() => 
                ButtonPressed(ClusterChoiceEnum.JoinCluster));

            if (Configuration == null)
            {
                return;
            }
            
            ClusterTitleText = ResourceHandler.GetStringResource("CLUSTER_VIEW_TITLE_TEXT");
            // The resource string holds a format placeholder that receives the product name; a
            // resource "Install {0}" with product "X" gives "Install X".
            ClusterTooltipHelpText = string.Format(ResourceHandler.GetStringResource("CLUSTER_VIEW_TOOLTIP_TEXT"), productName);
            CreateClusterButtonTitleText = ResourceHandler.GetStringResource("CLUSTER_VIEW_CREATE_CLUSTER_BUTTON_TITLE");
            CreateClusterButtonContentText = string.Format(ResourceHandler.GetStringResource("CLUSTER_VIEW_CREATE_CLUSTER_BUTTON_CONTENT"), productName);
            JoinClusterButtonTitleText = ResourceHandler.GetStringResource("CLUSTER_VIEW_JOIN_CLUSTER_BUTTON_TITLE");
            JoinClusterButtonContentText = string.Format(ResourceHandler.GetStringResource("CLUSTER_VIEW_JOIN_CLUSTER_BUTTON_CONTENT"), productName);
        }

        private void ButtonPressed(ClusterChoiceEnum clusterChoiceEnum)
        {
            // The enum formats as its member name, so the log reads, for example, "JoinCluster
            // pressed.".
            Logger.AppendToLog(string.Format("{0} pressed.", clusterChoiceEnum));
            // Buttons are disabled before the navigation is raised, so further presses are not
            // handled while the page is being left.
            _navigationManager.DisableButtons();

            // True only for CreateCluster; JoinCluster, or any other value, stores false.
            Configuration.CreateCluster = clusterChoiceEnum == ClusterChoiceEnum.CreateCluster;
            // Moves on exactly as if the Next button had been pressed.
            MessageHelper.RaiseNavigateTo(ButtonEnum.Next);
        }
    }
}
