/*
 * Gives the localized unit label for a depth units value, shown next to a depth; binding back
 * throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TeamReporter.App.Shared.Localization.ProfileModule;
using TeamReporter.App.Shared.Models.Common;

namespace TeamReporter.App.Shared.Converters
{
    public class DepthUnitsToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The pattern matches only a boxed DepthUnits.Inches, so null or a value of any other
            // type gives the millimetre label.
            return value is DepthUnits.Inches ? ProfileResource.In : ProfileResource.Mm;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
