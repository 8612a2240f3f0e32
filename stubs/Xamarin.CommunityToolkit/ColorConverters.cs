// Stand-in of Xamarin.CommunityToolkit's colour converters (one-way): black or white, a text
// colour readable on the colour, grayscale and inverse.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    public abstract class ColorConverter : IValueConverter
    {
        protected abstract Color Convert(Color color);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color color)
                return Convert(color);
            throw new ArgumentException("Value is not a Color", nameof(value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Perceived brightness 0..1, weighting green most and blue least.
        /// </summary>
        protected static double Luminance(Color color)
        {
            return 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
        }
    }

    /// <summary>
    /// Black for a dark colour, white for a light one.
    /// </summary>
    public class ColorToBlackOrWhiteConverter : ColorConverter
    {
        protected override Color Convert(Color color)
        {
            return (color.R + color.G + color.B) / 3 <= 0.5 ? Color.Black : Color.White;
        }
    }

    /// <summary>
    /// White text on a dark colour, black text on a light one.
    /// </summary>
    public class ColorToColorForTextConverter : ColorConverter
    {
        protected override Color Convert(Color color)
        {
            return Luminance(color) <= 0.5 ? Color.White : Color.Black;
        }
    }

    public class ColorToGrayScaleColorConverter : ColorConverter
    {
        protected override Color Convert(Color color)
        {
            var gray = (color.R + color.G + color.B) / 3;
            return new Color(gray, gray, gray, color.A);
        }
    }

    public class ColorToInverseColorConverter : ColorConverter
    {
        protected override Color Convert(Color color)
        {
            return new Color(1 - color.R, 1 - color.G, 1 - color.B, color.A);
        }
    }
}
