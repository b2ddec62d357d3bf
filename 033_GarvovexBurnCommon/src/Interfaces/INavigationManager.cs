/*
 * Navigation at a higher level than INavigationHandler. Init takes the composition and message
 * helpers, and each NavigateTo carries an IUiConfig, which GetCurrentPageConfiguration reads back.
 */
using System;
using System.Windows.Navigation;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface INavigationManager
    {
        event NavigatingCancelEventHandler Navigating;
        /// <summary>
        /// Uses plain EventHandler, unlike the NavigatedEventHandler on INavigationHandler.
        /// </summary>
        event EventHandler Navigated;
        void Init(IMefHelper mefHelper, IMessageHelper messageHelper);
        void NavigateTo(NavigationEnum navigationEnum, WindowAnimationTypeEnum windowAnimationTypeEnum, IUiConfig configuration);
        IUiConfig GetCurrentPageConfiguration();
        void GoBack();
        void Close();
        void SetButtonConfig(ButtonConfig buttonConfig);
        /// <summary>
        /// The cursor is switched by two explicit calls rather than by passing a Cursor.
        /// </summary>
        void SetMouseToWait();
        void SetMouseToNormal();
        void NavigateActivityFinshed();
        void DisableButtons();
    }
}
