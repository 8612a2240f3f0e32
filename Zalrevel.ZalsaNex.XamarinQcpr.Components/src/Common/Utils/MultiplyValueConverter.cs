/*
 * Binding converter that multiplies a double source value by a number passed as a string converter
 * parameter; ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils
{
    public class MultiplyValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double param = (double) value;
                
                if (parameter is  string)
                {
                    // double.Parse uses the invariant culture, as XAML parameters are written,
                    // and throws on a non-numeric parameter.
                    return param*double.Parse((string) parameter, CultureInfo.InvariantCulture);
                }
                
            }

            // Any non-double value or non-string parameter yields the boxed int 0, not a double.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
