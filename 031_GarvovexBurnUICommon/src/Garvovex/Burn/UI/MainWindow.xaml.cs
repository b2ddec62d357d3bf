/*
 * Hosts the installer's main frame: it shows a welcome splash page, wires navigation and a
 * workflow manager into the shared flow tools, and starts the workflow. The full constructor
 * chains to the short one with the splash turned off, then sets up navigation and the view model,
 * shows the splash itself and starts Init on a new thread. Init moves onto the dispatcher to bind
 * the frame, set the title and set up the navigation manager, then queues the workflow on the
 * thread pool. Animations asked for during a window drag are held back until the drag ends, and
 * Alt+F4 is blocked while exit is disabled.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Windows.Threading;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Properties;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Common.Views;

namespace Garvovex.Burn.UI
{
	/// <summary>
	///   Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window, IWindow
	{
		#region Public Properties
		/// <summary>
		/// Starts unsignaled and is set in OnClosing, so a thread waiting on it resumes once the
		/// window closes.
		/// </summary>
		public ManualResetEvent ManualResetEvent { get; private set; }

		/// <summary>
		/// The setter ignores the instance already held; any other value becomes the window's
		/// DataContext, so bindings follow whichever view model was assigned last, by import or by
		/// the full constructor.
		/// </summary>
		[Import("MainWindowViewModel")]
		public GenericMainWindowViewModel MainViewModel
		{
			get => _mainWindowViewModel;
			set
			{
				if (_mainWindowViewModel == value) return;

				_mainWindowViewModel = value;
				DataContext = _mainWindowViewModel;
			}
		}

		public Window This => this;

		#endregion

		#region Event Handlers
		/// <summary>
		/// Blocks the caller until the window closes, because ShowDialog is modal.
		/// </summary>
		public void ShowWindow()
		{
			ShowDialog();
		}

		private void _mainFrame_Navigating(object sender, NavigatingCancelEventArgs e)
		{
			if (e.NavigationMode == NavigationMode.Refresh)
			{
				//if user clicks refresh, then cancel navigation to that view
				e.Cancel = true;
			}
		}
		#endregion

		#region Private Variables
		/// <summary>
		/// FrameworkElement
		/// Storboard
		/// </summary>
		private readonly Dictionary<Storyboard, FrameworkElement> _animationQueue = new Dictionary<Storyboard, FrameworkElement>();

		/// <summary>
		/// Guards _animationQueue, which AddAnimation fills during a drag and OnMouseLeftButtonDown
		/// drains afterwards.
		/// </summary>
		private readonly object _animationQueueLock = new object();

		private readonly IMefHelper _mefHelper;
		private GenericMainWindowViewModel _mainWindowViewModel;
		private readonly IMessageHelper _messageHelper;

		/// <summary>
		/// True only while DragMove is running; during that time AddAnimation queues storyboards
		/// instead of starting them.
		/// </summary>
		private bool _drag;

		/// <summary>
		/// Starts true and afterwards follows the message helper's ToggleExitButton events; the
		/// Alt+F4 handler reads it.
		/// </summary>
		private bool _isPossibleToExit;

		/// <summary>
		/// The purpose of this variable is to
		/// make sure we don't drag the window
		/// if we are animating the window.
		/// </summary>
		private bool _isAnimating;

		private readonly IFlowTools _flowTools;
		#endregion
		#region Constructors

		/// <summary>
		/// If welcomeText is null or empty, the WELCOME_SPLASH_VIEW_TITLE_TEXT resource is
		/// formatted with PRODUCT_NAME; the splash page is shown only when runSplash is true.
		/// </summary>
		public MainWindow(string welcomeText, IMessageHelper messageHelper, IFlowTools flowTools, IMefHelper mefHelper, bool runSplash = true)
		{
			InitializeComponent();

			_flowTools = flowTools;

			// _mefHelper has no value yet at this point, so this stores mefHelper.
			_mefHelper = _mefHelper ?? mefHelper;

			_isPossibleToExit = true;

			_messageHelper = messageHelper;

			var resourceHandler = flowTools.ResourceHandler;

			if (string.IsNullOrEmpty(welcomeText))
			{
				welcomeText = string.Format(resourceHandler.GetStringResource("WELCOME_SPLASH_VIEW_TITLE_TEXT"), resourceHandler.GetStringResource("PRODUCT_NAME"));
			}
			var welcomeInformationText = resourceHandler.GetStringResource("WELCOME_SPLASH_VIEW_INFORMATION_TEXT");

			ManualResetEvent = new ManualResetEvent(false);

			// Hides the frame's navigation bar, and the Navigating handler cancels refresh
			// requests.
			_mainFrame.DataContext = null;
			_mainFrame.NavigationUIVisibility = NavigationUIVisibility.Hidden;
			_mainFrame.Navigating += _mainFrame_Navigating;

			if (runSplash)
			{
				_mainFrame.Navigate(new WelcomeSplashView(welcomeText, welcomeInformationText));
			}
		}

		/// <summary>
		/// Chains with runSplash false, so the splash is shown only once, further down, after
		/// navigation and the view model are set up.
		/// </summary>
		public MainWindow(IUiConfig configuration, Activity activity, IMessageHelper messageHelper, INavigationMapper navigationMapper, IMefHelper mefHelper, GenericMainWindowViewModel mainWindowViewModel, string welcomeText = "", IFlowTools flowTools = null) : this(welcomeText, messageHelper, flowTools, mefHelper, false)
		{
			_mefHelper = mefHelper;

			// Gives the navigation handler this window, the frame and the frame's navigation
			// service before Init runs on its thread.
			flowTools.NavigationHandler.Init(_mainFrame.NavigationService, this, _mainFrame, null, navigationMapper);

			messageHelper.ToggleExitButton += messageHelper_ToggleExitButton;

			// Replaces the ValidationManager that FlowTools created with one built on the
			// bootstrapper app's logger.
			flowTools.ValidationManager = new Garvovex.Burn.Common.Managers.ValidationManager(flowTools.BootstrapperApp.ResourceHandler, flowTools.BootstrapperApp.Logger);

			// FlowTools never sets WorkflowManager, so it is created here; it later checks these
			// same flow tools before it starts.
			flowTools.WorkflowManager = new Workflow.WorkflowManager(flowTools);

			MainViewModel = mainWindowViewModel;

			MainViewModel.InitializeViewModel(configuration);

			var resourceHandler = flowTools.ResourceHandler;

			if (flowTools.BootstrapperApp != null)
			{
				if (string.IsNullOrEmpty(welcomeText))
				{
					welcomeText = string.Format(resourceHandler.GetStringResource("WELCOME_SPLASH_VIEW_TITLE_TEXT"), resourceHandler.GetStringResource("PRODUCT_NAME"));
				}
			}

			var welcomeInformationText = resourceHandler.GetStringResource("WELCOME_SPLASH_VIEW_INFORMATION_TEXT");

			_mainFrame.Navigating += _mainFrame_Navigating;

			_mainFrame.Navigate(new WelcomeSplashView(welcomeText, welcomeInformationText));

			// Init runs on its own thread, so the constructor returns right away; Init then does
			// its work back on the UI dispatcher.
			var initHandler = new Thread(() => Init(activity));

			initHandler.Start();
		}

		private void messageHelper_ToggleExitButton(object sender, ToggleExitButtonEventArgs e)
		{
			_isPossibleToExit = e.Enabled;
		}

		/// <summary>
		/// The event is set after the base handler even if a handler cancelled the close.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			ManualResetEvent.Set();
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Runs the action on the UI thread; from another thread, Dispatcher.Invoke calls back into
		/// this method synchronously, CheckAccess then passes and the action runs.
		/// </summary>
		private void Invoke(Action action)
		{
			if (!Dispatcher.CheckAccess())
			{
				Dispatcher.Invoke(() => Invoke(action));
			}
			else
				action.Invoke();
		}

		/// <summary>
		/// Depends on _mainWindowViewModel being set already, which the full constructor does
		/// before it starts this thread. StartWorkflow is queued to the thread pool, so the
		/// dispatcher is not held while the workflow starts.
		/// </summary>
		public virtual void Init(Activity activity)
		{
			Invoke(() =>
			{
				_mainWindowViewModel.SetFrame(_mainFrame);

				var bootstrapper = _flowTools.BootstrapperApp;

				Title = string.Format(bootstrapper.ResourceHandler.GetStringResource("WINDOW_TITLE"), bootstrapper.ProductConfig.ProductName);

				_flowTools.NavigationManager.Init(_mefHelper, _messageHelper);

				ThreadPool.QueueUserWorkItem(r => _mainWindowViewModel.StartWorkflow(activity));
			});
		}
		#endregion

		#region Animation
		/// <summary>
		/// During a drag the board is queued to start after DragMove returns; Dictionary.Add throws
		/// if the same storyboard is queued twice in one drag. Otherwise the board starts at once
		/// and _isAnimating stays true until Completed fires; the handler removes itself, so
		/// reusing a storyboard does not stack handlers.
		/// </summary>
		public void AddAnimation(Storyboard board, FrameworkElement element)
		{
			if (_drag)
			{
				lock (_animationQueueLock)
				{
					_animationQueue.Add(board, element);
				}
			}
			else
			{
				_isAnimating = true;
				EventHandler handler = null;
				handler = (s, e) =>
				{
					_isAnimating = false;
					board.Completed -= handler;
				};
				board.Completed += handler;
				board.Begin(element);
			}
		}

		#endregion

		#region Window Interaction
		/// <summary>
		/// DragMove blocks until the button is released, so _drag covers the whole drag; afterwards
		/// every queued animation is started and the queue is cleared under the lock.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// Do not move the window if we are animating the window.
			// Return early to prevent error.
			if (_isAnimating)
			{
				return;
			}

			base.OnMouseLeftButtonDown(e);

			_drag = true;

			DragMove();

			_drag = false;

			lock (_animationQueueLock)
			{
				foreach (var x in _animationQueue)
				{
					x.Key.Begin(x.Value);
				}

				_animationQueue.Clear();
			}
		}

		/// <summary>
		/// Alt+F4 arrives as Key.System with SystemKey F4; marking it handled stops the window from
		/// closing while exit is disabled.
		/// </summary>
		private void MainWindow_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.System)
			{
				if (e.SystemKey == Key.F4)
				{
					if (!_isPossibleToExit)
					{
						e.Handled = true;
					}
				}
			}
		}

		#endregion
	}
}
