/*
 * Compares a bound number with the parameter as a threshold; binding back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// True when the number is greater than the parameter, e.g. 75 with parameter 74.
    /// </summary>
    public class HigherThanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing value or threshold reads as not higher.
            if (value == null || parameter == null)
                return false;

            // Both sides go through double in the invariant culture, so a text parameter such as
            // "74.5" parses with a dot in any device language.
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture)
                   > System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
