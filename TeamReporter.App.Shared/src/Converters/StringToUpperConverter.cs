/*
 * Upper-cases the text of any bound value; binding back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    public class StringToUpperConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null stays null; other values go through ToString and are cased by the binding
            // culture, or by the current one when none is given.
            return value?.ToString().ToUpper(culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
