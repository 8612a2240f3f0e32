/*
 * Clamps a bound percentage and scales it to a fraction; binding back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// A percentage (0..100) as a progress bar's value (0..1).
    /// </summary>
    public class ProgressValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var percent = System.Convert.ToDouble(value ?? 0, CultureInfo.InvariantCulture);
            // Values outside 0..100 are clamped first, e.g. 120 gives 1 and -5 gives 0, while 45
            // gives 0.45; null counts as 0.
            return Math.Max(0, Math.Min(100, percent)) / 100d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
