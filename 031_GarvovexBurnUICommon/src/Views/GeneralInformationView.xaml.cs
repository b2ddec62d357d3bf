/*
 * Code-behind for a page whose view model arrives by MEF import and is kept as DataContext; once
 * loaded, the page becomes its own focus scope and takes logical focus itself, without moving to a
 * child element.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for GeneralInformationView.xaml
	/// </summary>
	public partial class GeneralInformationView : Page
	{
		public GeneralInformationView()
		{
			InitializeComponent();

			Loaded += (sender, e) =>
				{
					FocusManager.SetIsFocusScope(this, true);
					FocusManager.SetFocusedElement(
						FocusManager.GetFocusScope(this), this);
				};
		}

		[Import("GeneralInformationViewModel")]
		public GeneralInformationViewModel ViewModel
		{
			get { return DataContext as GeneralInformationViewModel; }
			set { DataContext = value; }
		}
	}
}
