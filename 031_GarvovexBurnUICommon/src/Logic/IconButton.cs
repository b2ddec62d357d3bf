/*
 * Button carrying two extra dependency properties for its template: a Style to apply to its icon
 * and the icon's margin. Both default to null and have no change callbacks.
 */
using System.Windows;
using System.Windows.Controls;

namespace Garvovex.Burn.UI.Common.Logic
{
    public class IconButton : Button
    {
        public static readonly DependencyProperty IconStyleProperty = DependencyProperty.Register(
             "IconStyle",
             typeof(Style),
             typeof(IconButton),
             new UIPropertyMetadata(null));

        /// <summary>
        /// Typed as string rather than Thickness, so whatever reads it must turn the text into a
        /// margin.
        /// </summary>
        public static readonly DependencyProperty IconMarginProperty = DependencyProperty.Register(
            "IconMargin",
            typeof(string),
            typeof(IconButton),
            new UIPropertyMetadata(null));

        public Style IconStyle
        {
            get
            {
                return (Style)GetValue(IconStyleProperty);
            }

            set
            {
                SetValue(IconStyleProperty, value);
            }
        }

        public string IconMargin
        {
            get
            {
                return (string)GetValue(IconMarginProperty);
            }

            set
            {
                SetValue(IconMarginProperty, value);
            }
        }
    }
}
