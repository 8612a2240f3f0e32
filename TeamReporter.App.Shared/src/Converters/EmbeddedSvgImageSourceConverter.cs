using System;
using System.Globalization;
using Xamarin.Forms;
using TeamReporter.App.Shared.Helpers;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// The parameter names an embedded svg as "Module.name"; the bound value is not used.
    /// </summary>
    public class EmbeddedSvgImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                return null;

            return new FFImageLoading.Forms.ImageSourceConverter()
                .ConvertFromInvariantString(EmbeddedResourceHelper.GetSvgSource(parameter.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
