/*
 * Attached behavior for WPF Frames: once the property's value changes on a Frame, the frame's
 * navigation chrome is hidden. From then on, each completed navigation removes the newest
 * back-journal entry, so the user cannot step back through earlier pages.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Garvovex.Burn.UI.Common.Logic
{
    public static class DisableNavigationBehavior
    {
        #region Static Fields

        /// <summary>
        /// Registered under the name DisableBackEntry; the change callback does all the setup, and
        /// no getter is provided.
        /// </summary>
        public static readonly DependencyProperty DisableNavigationProperty =
            DependencyProperty.RegisterAttached(
                "DisableBackEntry",
                typeof(bool),
                typeof(DisableNavigationBehavior),
                new PropertyMetadata(false, DisableNavigationChanged));

        #endregion

        #region Public Methods and Operators

        public static void SetDisableNavigation(DependencyObject o, bool value)
        {
            o.SetValue(DisableNavigationProperty, value);
        }

        #endregion

        #region Methods

        public static void DisableNavigationChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var frame = sender as Frame;
            if (frame != null)
            {
                // Subscribed on every change of the value, whatever the new value is.
                frame.Navigated += RemoveBackEntry;
                frame.NavigationUIVisibility = NavigationUIVisibility.Hidden;
            }
        }

        public static void RemoveBackEntry(object sender, NavigationEventArgs e)
        {
            var frame = sender as Frame;
            if (frame != null && frame.NavigationService != null)
            {
                // Drops the entry that this navigation just pushed, so earlier pages do not pile
                // up in the journal.
                frame.NavigationService.RemoveBackEntry();
            }
        }

        #endregion
    }
}
