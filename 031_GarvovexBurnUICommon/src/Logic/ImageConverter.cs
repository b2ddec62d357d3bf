/*
 * One-way binding converter that turns an ImageSource into a Rect placed at 0,0 with the image's
 * width and height; for example, a 32 by 16 image gives Rect(0, 0, 32, 16).
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Garvovex.Burn.UI.Common.Logic
{
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an ImageSource makes the cast throw, and null throws when Width
            // is read.
            var image = (ImageSource)value;
            return new Rect(0, 0, image.Width, image.Height);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
