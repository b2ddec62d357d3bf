/*
 * Code-behind for the node type page, wired to its view model through a named MEF import held as
 * the DataContext. On load, focus first moves to the first focusable element, and then the view
 * model sets its default button focus.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Sense.ViewModels;

namespace Garvovex.Burn.UI.Sense.Views
{
    public partial class RimNodeTypeView
    {
        /// <summary>
        /// The setter stores the view model as the DataContext; the getter returns null for any
        /// other type.
        /// </summary>
        [Import("RimNodeTypeViewModel")]
        public RimNodeTypeViewModel ViewModel
        {
            get
            {
                return DataContext as RimNodeTypeViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public RimNodeTypeView()
        {
            InitializeComponent();

            Loaded += (sender, e) =>
            {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                // This is called after MoveFocus, so the view model's choice of default button is
                // what ends up holding focus.
                ViewModel.SetDefaultButtonFocus();
            };
        }
    }
}
