/*
 * Formats a bound count of seconds as a minutes-and-seconds text; binding back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// Inactivity time in whole seconds as minutes and seconds, e.g. 75 as "1:15".
    /// </summary>
    public class IncativityTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            // Any numeric type or numeric text is accepted; the format shows whole seconds, so
            // 75.9 still gives "1:15".
            var seconds = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // "m" is only the minutes part of the span, so an hour or more wraps: 3675 seconds
            // shows as "1:15".
            return TimeSpan.FromSeconds(seconds).ToString(@"m\:ss", CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
