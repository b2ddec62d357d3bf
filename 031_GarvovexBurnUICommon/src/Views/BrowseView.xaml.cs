/*
 * Code-behind for a page whose view model arrives by MEF import and is stored as its DataContext;
 * once loaded, the page becomes a focus scope, focuses itself, then moves focus to its first
 * focusable element.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for BrowseView.xaml
	/// </summary>
	public partial class BrowseView : Page
	{
		public BrowseView()
		{
			InitializeComponent();
			Loaded += (sender, e) =>
				{
					FocusManager.SetIsFocusScope(this, true);
					FocusManager.SetFocusedElement(
						FocusManager.GetFocusScope(this), this);
					MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
				};
		}

		[Import("BrowseViewModel")]
		public BrowseViewModel ViewModel
		{
			get { return DataContext as BrowseViewModel; }
			set { DataContext = value; }
		}
	}
}
