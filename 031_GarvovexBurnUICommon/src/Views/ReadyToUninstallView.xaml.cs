/*
 * Code-behind for an uninstall page whose view model is imported by MEF and held as DataContext;
 * on load it moves focus to its first element and keeps it there only when that element is a check
 * box.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for ReadyToUninstallView.xaml
	/// </summary>
	public partial class ReadyToUninstallView : Page
	{
		public ReadyToUninstallView()
		{
			InitializeComponent();
			Loaded += 
				(sender, e) =>
					{
						MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

						var focusedElement = Keyboard.FocusedElement;
						// Only an exact CheckBox keeps the focus; a null or any other element
						// leads the page to make itself a focus scope and take focus itself.
						if (focusedElement != null && focusedElement.GetType() == typeof(CheckBox)) return;

						FocusManager.SetIsFocusScope(this, true);
						FocusManager.SetFocusedElement(
							FocusManager.GetFocusScope(this), this);
					};
		}

		[Import("ReadyToUninstallViewModel")]
		public ReadyToUninstallViewModel ViewModel
		{
			get { return DataContext as ReadyToUninstallViewModel; }
			set { DataContext = value; }
		}
	}
}
