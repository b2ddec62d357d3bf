/*
 * Code-behind for a patch-removal page whose view model is imported by MEF and held as
 * DataContext; once loaded, focus moves to its first focusable element.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for ReadyToRemovePatchView.xaml
	/// </summary>
	public partial class ReadyToRemovePatchView : Page
	{
		public ReadyToRemovePatchView()
		{
			InitializeComponent();
			Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		[Import("ReadyToRemovePatchViewModel")]
		public ReadyToRemovePatchViewModel ViewModel
		{
			get { return DataContext as ReadyToRemovePatchViewModel; }
			set { DataContext = value; }
		}
	}
}
