/*
 * Shows a modal, draggable window that explains what setup collects. ShowWindow builds a
 * CollectedDataViewModel whose exit command closes this window. It assigns that model through the
 * ViewModel setter, which binds it as DataContext and loads the RTF explanation into the rich text
 * box. Only after that does ShowDialog block.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common
{
    /// <summary>
    /// Window that displays the info what data will be collected during setup
    /// </summary>
    public partial class CollectedDataWindow : Window
    {
        private CollectedDataViewModel _viewModel;

        [Import("CollectedDataViewModel")]
        public CollectedDataViewModel ViewModel
        {
            get
            {

                return _viewModel;
            }
            set
            {
                // Assigning the same instance again is skipped, so the RTF file is not read a
                // second time.
                if (_viewModel != value)

                {
                    _viewModel = value;
                    DataContext = _viewModel;

                    UpdateRtf();
                }
            }
        }

        public CollectedDataWindow()
        {
            InitializeComponent();
        }

        public void ShowWindow(IFlowTools flowTools)
        {
            ViewModel = new CollectedDataViewModel(flowTools, Close);
            ShowDialog();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // A left-button press that reaches this handler starts moving the window with the
            // mouse.
            DragMove();
        }


        private void UpdateRtf()
        {
            // The file is opened read-only but shared for read and write, so another open handle
            // on it does not stop the load.
            using (System.IO.FileStream fs = System.IO.File.Open(ViewModel.CollectedDataExplanationRtfPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                RichTextBox.Selection.Load(fs, DataFormats.Rtf);
            }

        }



    }
}
