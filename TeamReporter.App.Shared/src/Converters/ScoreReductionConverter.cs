using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// A tip's score reduction as a signed whole percentage, e.g. 4.6 as "-5%"; none is empty.
    /// </summary>
    public class ScoreReductionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var reduction = System.Convert.ToDouble(value ?? 0, CultureInfo.InvariantCulture);
            if (reduction <= 0)
                return string.Empty;

            return $"-{Math.Round(reduction).ToString(CultureInfo.InvariantCulture)}%";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
