using System;
using System.Globalization;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// True when the enum value is the member the parameter names (a member name or the member
    /// itself).
    /// </summary>
    public class EnumToBoolConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsMember(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isChecked && isChecked && parameter != null && targetType.IsEnum)
                return Enum.Parse(targetType, parameter.ToString());

            return Binding.DoNothing;
        }

        protected static bool IsMember(object value, object parameter)
        {
            return value != null && parameter != null
                && string.Equals(value.ToString(), parameter.ToString(), StringComparison.Ordinal);
        }
    }
}
