/*
 * The opposite of EnumToBoolConverter: true unless the value is the member the parameter names;
 * binding back is inherited unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    public class EnumToBoolNegateConverter : EnumToBoolConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !IsMember(value, parameter);
        }
    }
}
