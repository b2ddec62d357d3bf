/*
 * Button whose template holds an inner button named PART_InnerButton. The outer control exposes
 * dependency properties (texts, icon, brushes, focus flags) for that template to bind to, and
 * routes interaction through the inner part. After the template is applied, a click on the inner
 * button is marked handled and raised again as this button's own click, focus given to the outer
 * control is passed to the inner one, and left presses outside the inner button are swallowed.
 * Setting HasFocus to true moves keyboard focus to this control, which then forwards it inward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Garvovex.Burn.UI.Common.Logic
{
    public class GarvovexViewButton : Button
    {
        #region Static Fields

        /// <summary>
        /// Text values default to null, booleans to false and the icon spacing to 0; no metadata
        /// flags are set, so these values have a visible effect only where the template binds to
        /// them.
        /// </summary>
        public static readonly DependencyProperty LargeContentProperty = DependencyProperty.Register(
             "LargeContent",
             typeof(string),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty IsDefaultElementProperty = DependencyProperty.Register(
             "IsDefaultElement",
             typeof(bool),
             typeof(GarvovexViewButton),
             new PropertyMetadata(false));

        public static readonly DependencyProperty IconTextProperty = DependencyProperty.Register(
             "IconText",
             typeof(string),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty IconText2Property = DependencyProperty.Register(
             "IconText2",
             typeof(string),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
             "Icon",
             typeof(ImageSource),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty IconBackgroundProperty = DependencyProperty.Register(
             "IconBackground",
             typeof(SolidColorBrush),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty IconBrushProperty = DependencyProperty.Register(
             "IconBrush",
             typeof(SolidColorBrush),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty CurrentIconBrushProperty = DependencyProperty.Register(
             "CurrentIconBrush",
             typeof(SolidColorBrush),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        public static readonly DependencyProperty HoverBrushProperty = DependencyProperty.Register(
             "HoverBrush",
             typeof(SolidColorBrush),
             typeof(GarvovexViewButton),
             new PropertyMetadata(null));

        /// <summary>
        /// The only property in this class with a change callback; it drives focus as described on
        /// OnHasFocusPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty HasFocusProperty = DependencyProperty.Register(
            "HasFocus",
            typeof(bool),
            typeof(GarvovexViewButton),
            new PropertyMetadata(false, OnHasFocusPropertyChanged));

        public static readonly DependencyProperty FriendHasFocusProperty = DependencyProperty.Register(
            "FriendHasFocus",
            typeof(bool),
            typeof(GarvovexViewButton),
            new PropertyMetadata(false));

        public static readonly DependencyProperty EmptySpaceLeftOfIconProperty = DependencyProperty.Register(
            "EmptySpaceLeftOfIcon",
            typeof(int),
            typeof(GarvovexViewButton),
            new PropertyMetadata(0));
        #endregion

        #region Public Properties

        public string LargeContent
        {
            get
            {
                return (string)this.GetValue(LargeContentProperty);
            }

            set
            {
                this.SetValue(LargeContentProperty, value);
            }
        }

        public bool IsDefaultElement
        {
            get
            {
                return (bool)this.GetValue(IsDefaultElementProperty);
            }

            set
            {
                this.SetValue(IsDefaultElementProperty, value);
            }
        }

        public string IconText
        {
            get
            {
                return (string)this.GetValue(IconTextProperty);
            }

            set
            {
                this.SetValue(IconTextProperty, value);
            }
        }

        public string IconText2
        {
            get
            {
                return (string)this.GetValue(IconText2Property);
            }

            set
            {
                this.SetValue(IconText2Property, value);
            }
        }

        /// <summary>
        /// Static callback required by the registration; it forwards the new value to the instance
        /// method so that subclasses can override the reaction.
        /// </summary>
        private static void OnHasFocusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var elem = d as GarvovexViewButton;
            if (elem != null)
            {
                elem.OnHasFocusPropertyChanged((bool)e.NewValue);
            }
        }

        /// <summary>
        /// Only a change to true acts, by requesting focus. A change back to false leaves focus
        /// where it is, and setting true while the value is already true raises no callback, so the
        /// value must return to false before it can refocus.
        /// </summary>
        protected virtual void OnHasFocusPropertyChanged(bool newValue)
        {
            if (newValue)
            {
                this.Focus();
            }
        }

        public bool FriendHasFocus
        {
            get
            {
                return (bool)GetValue(FriendHasFocusProperty);
            }

            set
            {
                SetValue(FriendHasFocusProperty, value);
            }
        }

        public int EmptySpaceLeftOfIcon
        {
            get
            {
                return (int)GetValue(EmptySpaceLeftOfIconProperty);
            }

            set
            {
                SetValue(EmptySpaceLeftOfIconProperty, value);
            }
        }

        #endregion

        #region Friend Properties

        public bool HasFocus
        {
            get
            {
                return (bool)GetValue(HasFocusProperty);
            }

            set
            {
                SetValue(HasFocusProperty, value);
            }
        }

        public SolidColorBrush HoverBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(HoverBrushProperty);
            }

            set
            {
                SetValue(HoverBrushProperty, value);
            }
        }

        #endregion

        #region Icons

        public ImageSource Icon
        {
            get
            {
                return (ImageSource)GetValue(IconProperty);
            }

            set
            {
                SetValue(IconProperty, value);
            }
        }

        public SolidColorBrush IconBackground
        {
            get
            {
                return (SolidColorBrush)GetValue(IconBackgroundProperty);
            }

            set
            {
                SetValue(IconBackgroundProperty, value);
            }
        }

        public SolidColorBrush IconBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(IconBrushProperty);
            }

            set
            {
                SetValue(IconBrushProperty, value);
            }
        }

        public SolidColorBrush CurrrentIconBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(IconBrushProperty);
            }

            set
            {
                SetValue(IconBrushProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Set by OnApplyTemplate; it stays null when the template has no PART_InnerButton, and
        /// then the focus and mouse overrides do nothing extra.
        /// </summary>
        private System.Windows.Controls.Button _innerButton;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName looks up the name within this control's applied template.
            _innerButton = this.Template.FindName("PART_InnerButton", this) as Button;

            if (_innerButton != null)
            {
                // A handler is added each time a template is applied, attached to whichever inner
                // button that template produced.
                _innerButton.Click += (s, e) =>
                {
                    // Marking the inner click handled stops it from bubbling further as a separate
                    // Click; OnClick then raises this button's Click and runs its Command, so
                    // listeners attach to the outer button.
                    e.Handled = true;
                    this.OnClick();
                };
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Base is not called, so focus lands on the inner button, which then receives keyboard
            // input.
            _innerButton?.Focus();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A press on the outer area away from the inner button is handled in the preview
            // phase, so the outer button does not start a click from it; presses over the inner
            // button pass through.
            if (_innerButton != null && !_innerButton.IsMouseOver)
            {
                e.Handled = true;
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
