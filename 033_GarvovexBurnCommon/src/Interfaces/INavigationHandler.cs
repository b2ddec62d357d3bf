/*
 * Low-level WPF navigation. Init hands it the NavigationService, window, frame and animation
 * handler. It then moves between pages by NavigationEnum and controls their data contexts, cursor,
 * buttons and frame lock.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.UI;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface INavigationHandler
    {
        event NavigatingCancelEventHandler Navigating;
        event NavigatedEventHandler Navigated;
        /// <summary>
        /// navigationMapper defaults to null, so callers may omit the mapper that turns a
        /// NavigationEnum into a Page.
        /// </summary>
        void Init(NavigationService navigationService, Window window, Frame frame, IAnimationHandler animationHandler, INavigationMapper navigationMapper = null);
        void NavigateTo(NavigationEnum navigationEnum, WindowAnimationTypeEnum windowAnimationTypeEnum);
        Page GetCurrentContent();
        /// <summary>
        /// The data-context getters are generic and limited to classes, so the caller names the
        /// view-model type it expects.
        /// </summary>
        T GetMainDataContext<T>() where T : class;
        T GetCurrentContentDataContext<T>() where T : class;
        void SetCurrentContentDataContext(object value);
        void Close();
        void SetMouseCursor(Cursor cursor);
        void GoBack();
        void SetButtonConfig(ButtonConfig buttonConfig);
        /// <summary>
        /// LockFrame and UnlockFrame form a pair around work that must not be interrupted by frame
        /// changes.
        /// </summary>
        void LockFrame();
        void UnlockFrame();
        void DisableButtons();
    }
}
