/*
 * Turns a non-empty byte array into an image source; anything else gives null and no image.
 * Binding back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using System.IO;

namespace TeamReporter.App.Shared.Converters
{
    public class BytesToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is byte[] bytes) || bytes.Length == 0)
                return null;

            // Each load calls the factory for a fresh stream over the same array, so the image can
            // be read again.
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
