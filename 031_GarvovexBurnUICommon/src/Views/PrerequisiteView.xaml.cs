/*
 * Code-behind for the prerequisite page: its imported view model is stored as the DataContext.
 * Once the page loads, it makes itself a focus scope and takes logical focus, so keyboard input
 * reaches the page.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	///   Interaction logic for PrerequisiteView.xaml
	/// </summary>
	public partial class PrerequisiteView
	{
		/// <summary>
		/// The getter returns null when the DataContext is not a PrerequisiteViewModel.
		/// </summary>
		[Import("PrerequisiteViewModel")]
		public PrerequisiteViewModel ViewModel
		{
			get => DataContext as PrerequisiteViewModel;
			set => DataContext = value;
		}
		public PrerequisiteView()
		{
			InitializeComponent();
			Loaded += (sender, e) =>
			{
				FocusManager.SetIsFocusScope(this, true);
				var focusScope = FocusManager.GetFocusScope(this);
				FocusManager.SetFocusedElement(focusScope, this);
			};
		}
	}
}
