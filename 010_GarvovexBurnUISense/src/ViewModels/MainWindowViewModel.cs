using System.Activities;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Messaging;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("MainWindowViewModel")]
    public class  MainWindowViewModel : GenericMainWindowViewModel
    {
        #region Constructor

        [ImportingConstructor]
        public MainWindowViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            // Registered before InitProductImage, so the lookup for this product can find the
            // logo.
            ProductImages.Add(ProductEnum.QSPL, new BitmapImage(new System.Uri("/Garvovex.Burn.UI.Sense;component/Install_Images/Garvovex-Logo-32.png", System.UriKind.Relative)));
            
            InitProductImage();

            SelneTroLogoText = ResourceHandler.GetStringResource("SELNETRO_LOGO_TEXT");
        }


        #endregion


        #region Props

        public string SelneTroLogoText
        {
            get { return Get(() => SelneTroLogoText); }
            set { Set(() => SelneTroLogoText, value); }
        }

        #endregion

        /// <summary>
        /// Sealed because the constructor calls it; a further override would run before that
        /// subclass's constructor.
        /// </summary>
        protected sealed override void InitProductImage()
        {
            ProductImage = GetProductImage(Product);
        }
        /// <summary>
        /// Starts the workflow with a view configuration and an Activity with a configuration entitity and a WorkFlowManager
        /// </summary>
        /// <param name="configuration">configuration for view</param>
        /// <param name="activity">Activity, can be null</param>
        public override void StartWorkflow(Activity activity)
        {
            // With no workflow manager the call does nothing, and the activity may be null.
            if (FlowTools.WorkflowManager != null)
            {
                FlowTools.WorkflowManager.StartWorkflow(activity);
            }
        }

        #region Overrides
        /// <summary>
        /// Calls workflow manager to run bookmark for navigation.
        /// </summary>
        /// <param name="buttonEnum">ID of clicked button</param>
        /// <param name="config">View configuration, if null current configuration will be used in the bookmark</param>
        protected override void InvokeNavigateBookmark(ButtonEnum buttonEnum, IUiConfig config = null)
        {
            Logger.AppendToLog("Navigation to bookmark " + buttonEnum + " was initiated.");
            // Buttons are disabled before the bookmark runs, so repeated clicks cannot queue more
            // navigations.
            DisableButtons();
            FlowTools.WorkflowManager.RunBookmark(BookmarkConstants.NavigateBookmark, new InputMessage
            {
                Action = buttonEnum,
                Config = config ?? (FlowTools.NavigationManager != null ? FlowTools.NavigationManager.GetCurrentPageConfiguration() : null)
            });
        }

        /// <summary>
        /// Gets the progress configuration for the current view.
        /// This view is ProgressUIConfiguration. It does no require a cast of the BaseViewConfiguration config
        /// </summary>
        /// <returns>GenericProgressUIConfiguration</returns>
        protected override ProgressUiConfig GetProgressConfiguration()
        {
            // Gives null when the current page configuration is not a ProgressUIConfiguration.
            return FlowTools.NavigationManager.GetCurrentPageConfiguration() as ProgressUiConfig;
        }
        #endregion
    }
}
