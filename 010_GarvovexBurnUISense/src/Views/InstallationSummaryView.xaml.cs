/*
 * Gets its view model through a named MEF import that is stored as the DataContext. Once loaded,
 * the view turns itself into a focus scope and takes keyboard focus itself.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class InstallationSummaryView
    {
        /// <summary>
        /// The setter stores the view model as the DataContext; the getter returns null when the
        /// DataContext is of any other type.
        /// </summary>
        [Import("InstallationSummaryViewModel")]
        public InstallationSummaryViewModel ViewModel
        {
            get
            {
                return DataContext as InstallationSummaryViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public InstallationSummaryView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                // The view must be a focus scope before the next line runs, because GetFocusScope
                // then returns this view and focus is placed on the view itself.
                FocusManager.SetIsFocusScope(this, true);
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), this);
            };
        }
    }
}
