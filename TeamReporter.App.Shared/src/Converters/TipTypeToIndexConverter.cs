using System;
using System.Globalization;
using Xamarin.Forms;
using TeamReporter.App.Shared.Models.SummaryModule;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// A tip type as its index in the tip type order (Start, Improvement, Highlight, End).
    /// </summary>
    public class TipTypeToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TipType tipType ? (int)tipType : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int index ? (TipType)index : TipType.Start;
        }
    }
}
