/*
 * Code-behind for a page whose view model is imported by MEF and held as DataContext; on load it
 * tries to focus its first element and keeps that focus only if a check box received it.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for ReadyToBeInstalledView.xaml
	/// </summary>
	public partial class ReadyToBeInstalledView : Page
	{
		public ReadyToBeInstalledView()
		{
			InitializeComponent();
			Loaded += 
				(sender, e) =>
					{
						MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

						var focusedElement = Keyboard.FocusedElement;
						// The exact type is compared, so a subclass of CheckBox does not count; in
						// any other case the page becomes a focus scope and focuses itself.
						if (focusedElement != null && focusedElement.GetType() == typeof(CheckBox)) return;
						
						FocusManager.SetIsFocusScope(this, true);
						FocusManager.SetFocusedElement(
							FocusManager.GetFocusScope(this), this);
					};
		}

		[Import("ReadyToBeInstalledViewModel")]
		public ReadyToBeInstalledViewModel ViewModel
		{
			get { return DataContext as ReadyToBeInstalledViewModel; }
			set { DataContext = value; }
		}
	}
}
