/*
 * Code-behind for a progress page bound to a view model imported by MEF; once loaded, focus moves
 * to its first focusable element so keyboard input reaches the page without a click.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for ProgressView.xaml
	/// </summary>
	public partial class InstallProgressView : Page
	{
		public InstallProgressView()
		{
			InitializeComponent();
			Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		[Import("GenericProgressViewModel")]
		public GenericProgressViewModel ViewModel
		{
			get { return DataContext as GenericProgressViewModel; }
			set { DataContext = value; }
		}
	}
}
