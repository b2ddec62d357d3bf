/*
 * Code-behind for a page whose view model is imported by MEF and held as DataContext; once loaded,
 * focus moves to its first focusable element.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for MaintenanceTypeView.xaml
	/// </summary>
	public partial class MaintenanceTypeView : Page
	{
		public MaintenanceTypeView()
		{
			InitializeComponent();
			Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		[Import("MaintenanceTypeViewModel")]
		public MaintenanceTypeViewModel ViewModel
		{
			get { return DataContext as MaintenanceTypeViewModel; }
			set { DataContext = value; }
		}
	}
}
