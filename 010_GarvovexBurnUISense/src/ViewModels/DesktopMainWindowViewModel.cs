/*
 * Main window view model, exported to MEF under the contract "MainWindowViewModel". It extends the
 * generic main window model with a desktop product logo and a logo caption read from string
 * resources.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("MainWindowViewModel")]
    public class DesktopMainWindowViewModel : GenericMainWindowViewModel
    {
        [ImportingConstructor]
        public DesktopMainWindowViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            ProductImages.Add(ProductEnum.Desktop, new BitmapImage(new Uri("/Garvovex.Burn.UI.Sense;component/Install_Images/Garvovex-Logo-32.png", UriKind.Relative)));
            // Runs only after the Desktop entry is in ProductImages, so GetProductImage(Product)
            // can find it; the override is sealed, so no subclass version runs from this
            // constructor.
            InitProductImage();

            SelneTroDesktopLogoText = ResourceHandler.GetStringResource("SELNETRO_DESKTOP_LOGO_TEXT");
        }

        protected sealed override void InitProductImage()
        {
            ProductImage = GetProductImage(Product);
        }

        public string SelneTroDesktopLogoText
        {
            get { return Get(() => SelneTroDesktopLogoText); }
            set { Set(() => SelneTroDesktopLogoText, value); }
        }
    }
}
