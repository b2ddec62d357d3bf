/*
 * Page whose imported view model is held in its DataContext; once loaded, it moves keyboard focus
 * to the first focusable element inside it.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	///   Interaction logic for WebsiteView.xaml
	/// </summary>
	public partial class WebsiteView : Page
	{
		/// <summary>
		/// The getter returns null when the DataContext is not a WebsiteViewModel.
		/// </summary>
		[Import("WebsiteViewModel")]
		public WebsiteViewModel ViewModel
		{
			get { return DataContext as WebsiteViewModel; }
			set
			{
				DataContext = value;
			}
		}

		public WebsiteView()
		{
			InitializeComponent();
            Loaded += (sender, e) =>
			{
				MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
			};
		}
	}
}
