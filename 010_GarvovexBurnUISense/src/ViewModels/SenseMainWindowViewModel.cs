/*
 * Exports a main window view model under a string MEF contract; its constructor registers a
 * bundled logo for ProductEnum.Sense, then sets ProductImage by looking up the current Product.
 */
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("MainWindowViewModel")]
    public class SenseMainWindowViewModel : GenericMainWindowViewModel
    {
        [ImportingConstructor]
        public SenseMainWindowViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            // Relative WPF resource path into the assembly's Install_Images folder.
            ProductImages.Add(ProductEnum.Sense,
                new BitmapImage(new System.Uri("/Garvovex.Burn.UI.Sense;component/Install_Images/Sense-Desktop-Install-logo.png",
                    System.UriKind.Relative)));

            // Runs after the Add so the lookup can find the Sense entry.
            InitProductImage();
        }

        protected override sealed void InitProductImage()
        {
            ProductImage = GetProductImage(Product);
        }
    }
}
