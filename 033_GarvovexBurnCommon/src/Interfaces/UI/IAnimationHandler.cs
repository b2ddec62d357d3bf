/*
 * Runs fade-out, fade-in and height-adjustment animations on WPF elements. Each call takes the
 * main element and the element to animate, and height changes follow a WindowAnimationTypeEnum.
 */
using System.Windows;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces.UI
{
    public interface IAnimationHandler
    {
        void OpacityOutAnimation(FrameworkElement mainElement, FrameworkElement elementToRunOn);
        void AdjustHeight(FrameworkElement mainElement, FrameworkElement elementToRunOn, WindowAnimationTypeEnum windowsAnimationTypeEnum);
        void OpacityInAnimation(FrameworkElement mainElement, FrameworkElement elementToRunOn);
    }
}
