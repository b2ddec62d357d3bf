/*
 * Wraps a WPF NavigationService, its Frame and the main Window so callers can switch pages, read
 * or replace data contexts, lock the frame and change the cursor from any thread. Every UI access
 * goes through the Invoke helpers, which move the work onto the owning dispatcher and block the
 * caller until it finishes. Init must run first, because it stores the collaborators and
 * subscribes to the service's Navigating and Navigated events. NavigateTo and GoBack record the
 * outgoing page in _currentPage. The Navigated handler then cleans that page up, re-raises the
 * event, fades the new content in and re-enables the frame.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.UI.Common.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace Garvovex.Burn.UI.Common.Navigation
{
    public class NavigationHandler : INavigationHandler
    {
        #region Member variables

        private NavigationService _navigationService;
        private Window _window;
        private IAnimationHandler _animationHandler;
        private Frame _frame;
        private INavigationMapper _navigationMapper;
        /// <summary>
        /// Holds the page being left. It is set just before a navigation starts and read by the
        /// Navigated handler to dispose the page or clear its DataContext.
        /// </summary>
        private Page _currentPage;

        #endregion

        public event NavigatingCancelEventHandler Navigating;
        public event NavigatedEventHandler Navigated;

        /// <summary>
        /// The navigation service must not be null, since its events are subscribed here. The
        /// animation handler may be null, because every call to it uses ?. so animations are simply
        /// skipped.
        /// </summary>
        public void Init(NavigationService navigationService, Window window, Frame frame, IAnimationHandler animationHandler, INavigationMapper navigationMapper = null)
        {
            _frame = frame;
            _window = window;
            _navigationMapper = navigationMapper;
            _navigationService = navigationService;
            _navigationService.Navigating += NavigationServiceOnNavigating;
            _navigationService.Navigated += NavigationServiceOnNavigated;
            _animationHandler = animationHandler;
        }

        public void NavigateTo(NavigationEnum navigationEnum, WindowAnimationTypeEnum windowAnimationTypeEnum)
        {
            Invoke(() =>
            {
                // The outgoing page is captured before Navigate is called, so the Navigated
                // handler cleans up this page and not the new one.
                _currentPage = _frame.Content as Page;
                Page nextPage = _navigationMapper.GetPageFromEnum(navigationEnum);
                // Fades out the content that is still shown, before the service switches to
                // nextPage.
                _animationHandler?.OpacityOutAnimation(_window, _navigationService.Content as FrameworkElement);

                _navigationService.Navigate(nextPage);
                // Height adjustment runs right after the navigate call, using the requested
                // animation type; the window is passed as both arguments.
                _animationHandler?.AdjustHeight(_window, _window, windowAnimationTypeEnum);
            });
        }

        public Page GetCurrentContent()
        {
            return _navigationService.Content as Page;
        }

        public T GetMainDataContext<T>() where T : class
        {
            // Runs on the window's dispatcher and returns null when the DataContext is missing or
            // is not a T.
            return Invoke(_window.Dispatcher, () => _window.DataContext as T);
        }

        public void SetButtonConfig(ButtonConfig buttonConfig)
        {
            Invoke(_window.Dispatcher, () =>
            {
                // This runs on the window dispatcher, so the nested Invoke inside
                // GetMainDataContext passes CheckAccess and runs inline instead of queueing a
                // second dispatch.
                ButtonViewModel buttonViewModel = GetMainDataContext<ButtonViewModel>();

                if (buttonViewModel != null)
                {
                    buttonViewModel.ButtonConfig = buttonConfig;
                }
            });
        }

        /// <summary>
        /// Disabling the frame blocks input to the whole hosted page. The Navigated handler sets
        /// IsEnabled back to true, so a lock lasts until UnlockFrame or the next finished
        /// navigation.
        /// </summary>
        public void LockFrame()
        {
            Invoke(_frame.Dispatcher, () =>
            {
                _frame.IsEnabled = false;
            });
        }

        public void UnlockFrame()
        {
            Invoke(_frame.Dispatcher, () =>
            {
                _frame.IsEnabled = true;
            });
        }

        /// <summary>
        /// Buttons are disabled by locking the whole frame, so every control in the current page is
        /// disabled, not only buttons.
        /// </summary>
        public void DisableButtons()
        {
            LockFrame();
        }

        public T GetCurrentContentDataContext<T>() where T : class
        {
            // Returns null when the frame holds no Page or when the page's DataContext is not a T.
            return Invoke(() =>
            {
                Page page = _navigationService.Content as Page;

                if (page != null)
                {
                    T data = page.DataContext as T;
                    return data;
                }

                return null;
            });
        }

        public void SetCurrentContentDataContext(object value)
        {
            Invoke(() =>
            {
                // The current content must be a Page here, because its DataContext is assigned
                // without a null check.
                Page page = GetCurrentContent();
                page.DataContext = value;
            });
        }

        public void Close()
        {
            Invoke(() =>
            {
                _window.Close();
            });
        }

        public void SetMouseCursor(Cursor cursor)
        {
            Invoke(() =>
            {
                _window.Cursor = cursor;
            });
        }

        /// <summary>
        /// When the back stack is empty, nothing happens and no event is raised.
        /// </summary>
        public void GoBack()
        {
            if (_navigationService.CanGoBack)
            {
                // The outgoing page is remembered so the Navigated handler cleans up the page left.
                _currentPage = _navigationService.Content as Page;
                _navigationService.GoBack();
            }
        }

        #region Invoker methods

        /// <summary>
        /// Simple invoker for Frame object
        /// </summary>
        private void Invoke(Action action)
        {
            // This is the frame-bound overload; before Init sets _frame, the action is silently
            // dropped.
            if (_frame != null)
            {
                Invoke(_frame.Dispatcher, action);
            }
        }

        /// <summary>
        /// Simple invoker
        /// </summary>
        private void Invoke(Dispatcher dispatcher, Action action)
        {
            // CheckAccess is false on any thread other than the dispatcher's own.
            // Dispatcher.Invoke then blocks the caller while the re-entrant call runs on the UI
            // thread at Normal priority, where CheckAccess passes and the action executes.
            if (!dispatcher.CheckAccess()) 
            {
                dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Invoke(dispatcher, action)));
            }
            else
            {
                action.Invoke();
            }
        }

        /// <summary>
        /// Simple invoker for Frame object
        /// </summary>
        private T Invoke<T>(Func<T> action) where T : class
        {
            // Unlike the void overload, this one has no null check on _frame.
            return Invoke(_frame.Dispatcher, action);
        }

        /// <summary>
        /// Simple invoker with return value
        /// </summary>
        private T Invoke<T>(Dispatcher dispatcher, Func<T> action) where T : class
        {
            if (!dispatcher.CheckAccess())
            {
                // Dispatcher.Invoke hands the result back as object, so it is cast back to T; the
                // cast gives null if the result is not a T.
                return dispatcher.Invoke(DispatcherPriority.Normal, new Func<T>(() => Invoke(dispatcher, action))) as T;
            }
            else
            {
                T returValue =  action.Invoke();
                return returValue;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// The steps run in this order: clean up the old page, raise Navigated to subscribers, then
        /// fade in the new content and re-enable the frame.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, NavigationEventArgs navigationEventArgs)
        {
            Invoke(() =>
            {
                // Since we use a single instance of each module so we cast the Base viewmodel DataContect to a IDisposable instance than calls Dispose.
                IDisposable target = _currentPage as IDisposable;
                // Pages that implement IDisposable do their own cleanup. For any other page, its
                // DataContext is cleared, which drops its reference to the shared view model.
                if (target != null)
                {
                    target.Dispose();
                }
                else
                {
                    if (_currentPage != null)
                        _currentPage.DataContext = null;
                }
            });

            // The event is raised outside Invoke, so subscribers run on whichever thread the
            // service raised Navigated on.
            Navigated?.Invoke(sender, navigationEventArgs);

            Invoke(() =>
            {
                _animationHandler?.OpacityInAnimation(_window, _navigationService.Content as FrameworkElement);
                // This undoes LockFrame and DisableButtons after every completed navigation.
                _frame.IsEnabled = true;
            });
        }

        private void NavigationServiceOnNavigating(object sender, NavigatingCancelEventArgs navigatingCancelEventArgs)
        {
            // The event arguments are passed through unchanged, so a subscriber that sets Cancel
            // stops the navigation.
            Navigating?.Invoke(sender, navigatingCancelEventArgs);
        }
        #endregion
    }
}
