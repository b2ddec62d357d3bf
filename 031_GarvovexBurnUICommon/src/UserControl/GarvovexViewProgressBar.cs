/*
 * A user control exposes a bindable Value that animates its inner progress bar toward each new
 * value. The animation lasts 0.15 s when the value rises and is instant when it falls or stays the
 * same.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Garvovex.Burn.UI.Common.UserControl
{
    public partial class GarvovexViewProgressBar
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(GarvovexViewProgressBar), new PropertyMetadata(0.0, ValueChanged));
                
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static void ValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            GarvovexViewProgressBar me = (GarvovexViewProgressBar)sender;
            // Example: 40 to 55 animates over 0.15 s, while 55 to 20 gets a zero duration and
            // jumps straight down.
            me.ValueChanged((double)args.NewValue > (double)args.OldValue ? 0.15 : 0);
        }

        private void ValueChanged(double timeSpan)
        {
            // No From is set, so the animation starts at the bar's current animated value, and
            // quick successive rises chain on smoothly.
            DoubleAnimation da = new DoubleAnimation { To = Value, Duration = new Duration(TimeSpan.FromSeconds(timeSpan)) };

            Storyboard.SetTarget(da, progressbar);
            Storyboard.SetTargetProperty(da, new PropertyPath(RangeBase.ValueProperty));

            Storyboard story = new Storyboard();
            story.Children.Add(da);
            // A new storyboard is started for each change. It holds its end value by default, so
            // that value overrides any local value on the inner bar.
            story.Begin();
        }

        public GarvovexViewProgressBar()
        {
            InitializeComponent();
        }
    }
}
