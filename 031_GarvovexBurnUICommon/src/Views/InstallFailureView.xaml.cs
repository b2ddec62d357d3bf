/*
 * Code-behind for a failure page whose view model is imported under a contract name that differs
 * from its type name; once loaded, focus moves to the first focusable element inside the page.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for InstallFailureView.xaml
	/// </summary>
	public partial class InstallFailureView : Page
	{
		public InstallFailureView()
		{
			InitializeComponent();
			Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		[Import("InstallFailedViewModel")]
		public InstallFailureViewModel ViewModel
		{
			get { return DataContext as InstallFailureViewModel; }
			set { DataContext = value; }
		}
	}
}
