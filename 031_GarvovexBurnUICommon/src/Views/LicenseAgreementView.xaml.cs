/*
 * Code-behind for a license page: MEF sets the view model, the setter subscribes to its path
 * event, and each raise loads the RTF file at the view model's path.
 */
using System;
using System.IO;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Common.Views
{
	/// <summary>
	/// Interaction logic for LicenseAgreementView.xaml
	/// </summary>
	public partial class LicenseAgreementView : Page
	{
		public LicenseAgreementView()
		{
			InitializeComponent();
			Loaded += (sender, e) => MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		[Import("LicenseAgreementViewModel")]
		public LicenseAgreementViewModel ViewModel
		{
			get { return DataContext as LicenseAgreementViewModel; }
			// The subscription reads back through the getter, so DataContext must be assigned
			// first.
			set { DataContext = value; ViewModel.LicensePathEvent += UpdateRtf; }
		}

		void UpdateRtf( object sender, EventArgs e )
		{
			// File.Open throws if the file is missing, and the parsed RTF replaces the current
			// selection.
			using (FileStream fileStream = File.Open(ViewModel.LicenseAgreementPath, FileMode.Open, FileAccess.Read))
			{
				richTextBox.Selection.Load(fileStream, DataFormats.Rtf);
			}
		}
	}
}
