/*
 * Code-behind for an image carousel control whose view model is imported through MEF under the
 * "ImageCarouselViewModel" contract and stored directly as its DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.UserControl
{
    public partial class ImageCarousel
    {
        #region Properties

        [Import("ImageCarouselViewModel")]
        public ImageCarouselViewModel ViewModel
        {
            // There is no backing field, so the getter returns null whenever the DataContext is
            // set to some other type.
            get { return DataContext as ImageCarouselViewModel; }
            set { DataContext = value; }
        }

        #endregion

        public ImageCarousel()
        {
            InitializeComponent();
        }
    }
}
