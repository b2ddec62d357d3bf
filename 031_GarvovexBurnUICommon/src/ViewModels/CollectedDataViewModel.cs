/*
 * View model for the collected-data window. It exposes bindable explanation text, collected-data
 * text and the product image, plus the RTF path the window loads. Its exit command runs the close
 * delegate the window passes in.
 */
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Interfaces;
using System;
using System.Windows.Media;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    public class CollectedDataViewModel : ButtonViewModel
    {
        private readonly Action _closeWindow;

        public RelayCommand ExitCommand { get; private set; }

        public string CollectedDataExplanation
        {
            get { return Get(() => CollectedDataExplanation); }
            set { Set(() => CollectedDataExplanation, value); }
        }

        public string CollectedData
        {
            get { return Get(() => CollectedData); }
            set { Set(() => CollectedData, value); }
        }

        public ImageSource ProductImage
        {
            get { return Get(() => ProductImage); }
            set { Set(() => ProductImage, value); }
        }

        /// <summary>
        /// Plain auto-property with no change notification; the window reads it once, when this
        /// view model is assigned.
        /// </summary>
        public string CollectedDataExplanationRtfPath { get; set; }

        public CollectedDataViewModel(IFlowTools flowTools, Action closeWindow)
            : base(flowTools, flowTools.MessageHelper)
        {
            ProductImage = FlowTools.BootstrapperApp.ProductImage;
            _closeWindow = closeWindow;
            Init();
        }

        private void Init()
        {
            // Always executable, and executing it just calls the supplied close action.
            ExitCommand = new RelayCommand(() => _closeWindow(), () => true);
        }
    }
}
