/*
 * Extends Button with three image properties, for the selected, pressed and normal states. The
 * class only stores these images. Because they are dependency properties, styles, triggers and
 * bindings can set and read them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Garvovex.Burn.UI.Common.Logic
{
    public class GarvovexViewTopButton : Button
    {
        /// <summary>
        /// Each of the three properties defaults to a null ImageSource until something assigns it.
        /// </summary>
        public static readonly DependencyProperty OnSelectedBackgroundProperty = DependencyProperty.Register(
            "OnSelectedBackground", typeof (ImageSource), typeof (GarvovexViewTopButton), new PropertyMetadata(default(ImageSource)));

        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register(
            "PressedBackground", typeof (ImageSource), typeof (GarvovexViewTopButton), new PropertyMetadata(default(ImageSource)));

        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register(
            "NormalBackground", typeof (ImageSource), typeof (GarvovexViewTopButton), new PropertyMetadata(default(ImageSource)));

        /// <summary>
        /// This wrapper goes through GetValue and SetValue, so values set by bindings or styles
        /// show up here too.
        /// </summary>
        public ImageSource OnSelectedBackground
        {
            get { return (ImageSource) GetValue(OnSelectedBackgroundProperty); }
            set { SetValue(OnSelectedBackgroundProperty, value); }
        }

        public ImageSource PressedBackground
        {
            get { return (ImageSource) GetValue(PressedBackgroundProperty); }
            set { SetValue(PressedBackgroundProperty, value); }
        }

        public ImageSource NormalBackground
        {
            get { return (ImageSource) GetValue(NormalBackgroundProperty); }
            set { SetValue(NormalBackgroundProperty, value); }
        }
    }
}
