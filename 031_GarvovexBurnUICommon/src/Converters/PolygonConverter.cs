/*
 * Turns a bound width and height, each raised to at least 70, into seven polygon points. They
 * outline a box inset 10 from the top and left, with a downward tail on its bottom edge near the
 * right. ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;


namespace Garvovex.Burn.UI.Common.Converters
{
    public class PolygonConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double actualWidth = (double) values[0];
            double actualHeight = (double) values[1];

            actualWidth = actualWidth > 70 ? actualWidth : 70;
            actualHeight = actualHeight > 70 ? actualHeight : 70;

            // For example, at 70 by 70 the box spans x 10 to 50 and y 10 to 45. The tail's base
            // runs from x 30 to x 10, and its tip is at (20, 60).
            Point p1 = new Point(10, 10);
            Point p2 = new Point(actualWidth - 20, 10);
            // The bottom edge sits 25 above the height. The 15 pixels below it leave room for the
            // tail tip at height minus 10.
            Point p3 = new Point(actualWidth - 20, actualHeight - 25);
            Point p4 = new Point(actualWidth - 40, actualHeight - 25);
            Point p5 = new Point(actualWidth - 50, actualHeight - 10);
            Point p6 = new Point(actualWidth - 60, actualHeight - 25);
            Point p7 = new Point(10, actualHeight - 25);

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
