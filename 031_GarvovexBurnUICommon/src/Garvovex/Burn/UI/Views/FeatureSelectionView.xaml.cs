/*
 * Code-behind for the feature selection page. MEF injects its view model under the contract name
 * FeatureSelectionViewModel, and the view model is kept only as the page's DataContext.
 */
using Garvovex.Burn.UI.Common;
using Garvovex.Burn.UI.Common.ViewModels;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace Garvovex.Burn.UI.Views
{
    /// <summary>
    /// Interaction logic for FeatureSelectionView.xaml
    /// </summary>
    public partial class FeatureSelectionView : Page
    {
        [Import("FeatureSelectionViewModel")]
        public FeatureSelectionViewModel ViewModel
        {
            get 
            {
                // Returns null when DataContext holds anything other than a
                // FeatureSelectionViewModel.
                return DataContext as FeatureSelectionViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public FeatureSelectionView()
        {
            InitializeComponent();
        }


    }
}
