/*
 * Converts a millimetre depth to the units given as parameter and back, returning the numeric type
 * the binding target asks for.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.Common;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// A depth in millimetres shown in the units the parameter names, and back to millimetres.
    /// </summary>
    public class MmToDepthUnitsTwoWayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var mm = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
            // Only a DepthUnits.Inches parameter converts; any other parameter, null included,
            // passes millimetres through.
            double result = parameter is DepthUnits.Inches ? MathHelper.ConvertMmToInches(mm) : mm;

            return System.Convert.ChangeType(result, targetType, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var depth = System.Convert.ToSingle(value, CultureInfo.InvariantCulture);
            // Millimetres typed in are rounded to whole millimetres, e.g. 55.4 gives 55; inches go
            // back through MathHelper with no rounding here.
            double result = parameter is DepthUnits.Inches ? MathHelper.ConvertInchesToMm(depth) : Math.Round(depth);

            return System.Convert.ChangeType(result, targetType, CultureInfo.InvariantCulture);
        }
    }
}
