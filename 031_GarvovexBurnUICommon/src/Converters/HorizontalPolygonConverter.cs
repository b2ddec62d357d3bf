/*
 * Turns a bound width and height, each raised to at least 70 and 34, into seven polygon points: a
 * rectangle inset 10 from the left, with a small arrow on its left edge pointing out to x 0.
 * ConvertBack is not supported and throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;


namespace Garvovex.Burn.UI.Common.Converters
{
    public class HorizontalPolygonConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The values must hold two boxed doubles, width first and then height, or the cast
            // throws.
            double actualWidth = (double) values[0];
            double actualHeight = (double) values[1];

            // For example, a width of 50 becomes 70, so p2 sits at x 60.
            actualWidth = actualWidth > 70 ? actualWidth : 70;
            actualHeight = actualHeight > 34 ? actualHeight : 34;

            Point p1 = new Point(10, 0);
            Point p2 = new Point(actualWidth - 10, 0);
            Point p3 = new Point(actualWidth - 10, actualHeight);
            Point p4 = new Point(10, actualHeight);
            // With a height of 34, p5, p6 and p7 fall at y 21, 17 and 13, which gives an arrow 8
            // high. The polygon closes from p7 back to p1.
            Point p5 = new Point(10, actualHeight - 13);
            Point p6 = new Point(0, actualHeight - 17);
            Point p7 = new Point(10, actualHeight - 21);

            PointCollection points = new PointCollection();
            points.Add(p1);
            points.Add(p2);
            points.Add(p3);
            points.Add(p4);
            points.Add(p5);
            points.Add(p6);
            points.Add(p7);
            return points;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
