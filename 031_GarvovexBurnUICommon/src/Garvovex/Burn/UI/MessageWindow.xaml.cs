/*
 * Modal message dialog filled from MessageWindowArgs: it shows the plain message in a rich text
 * box or, for command-line help, loads an RTF file from CommandLineHelpPath. Each way in builds a
 * MessageViewModel with Close as its close action and makes it the DataContext through the
 * ViewModel setter. The window can be dragged by pressing the left button anywhere on it.
 */
using System.IO;
using System.Windows;
using System.Windows.Input;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;
using Input = System.Windows.Input;

namespace Garvovex.Burn.UI
{
	/// <summary>
	///   Interaction logic for MessageWindow.xaml
	/// </summary>
	public partial class MessageWindow : Window, IMessageWindow
	{
		#region Private Variables

		private MessageViewModel _simpleInformationViewModel;

		#endregion

		#region Constructors

		public MessageWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Title and view model are set first, but the message is appended only after
		/// InitializeComponent, because richMessage exists only once the XAML has loaded.
		/// </summary>
		public MessageWindow(MessageWindowArgs messageWindowArgs)
		{
			Title = messageWindowArgs.Title;

			ViewModel = new MessageViewModel(messageWindowArgs, Close);

			InitializeComponent();

			richMessage.AppendText(messageWindowArgs.Message);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// File.Open throws if the help file cannot be opened, and the dialog is then never shown.
		/// Selection.Load replaces the current selection with the file's RTF content. ShowDialog
		/// blocks until the window closes.
		/// </summary>
		public void ShowWindow(MessageWindowArgs messageWindowArgs)
		{
			Title = messageWindowArgs.Title;

			ViewModel = new MessageViewModel(messageWindowArgs, Close);

			if (messageWindowArgs.IsCommandLineHelp)
			{
				using (Stream fileStream = File.Open(messageWindowArgs.CommandLineHelpPath, FileMode.Open, FileAccess.Read))
				{
					richMessage.Selection.Load(fileStream, DataFormats.Rtf);
				}
			}
			else
			{
				richMessage.AppendText(messageWindowArgs.Message);
			}

			ShowDialog();
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The setter ignores the instance already held; any other value becomes the DataContext,
		/// so the XAML bindings switch to it.
		/// </summary>
		[System.ComponentModel.Composition.Import("CommandLineHelpViewModel")]
		public MessageViewModel ViewModel
		{
			get => _simpleInformationViewModel;
			set
			{
				if (_simpleInformationViewModel == value) return;

				_simpleInformationViewModel = value;
				DataContext = _simpleInformationViewModel;
			}
		}
		#endregion

		#region Event Handlers

		protected override void OnMouseLeftButtonDown(Input.MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			DragMove();
		}

		#endregion

		#region Public Methods

		public void ShowWindow()
		{
			ShowDialog();
		}
		#endregion
	}
}
