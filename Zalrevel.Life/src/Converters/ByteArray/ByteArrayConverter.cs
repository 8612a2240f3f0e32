/*
 * Turns byte arrays bound to Xamarin.Forms views into display values. Each subclass supplies a
 * conversion delegate, values that are not byte arrays pass through untouched, and any exception
 * from the delegate yields the array's debug string instead.
 */
using System;
using System.Globalization;
using Zalrevel.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Converters.ByteArray
{
    public abstract class ByteArrayConverter : IValueConverter
    {
        protected abstract Func<byte[], object> ByteArrayConversionFunction { get; }
        
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not byte[] byteArrayValue)
            {
                return value;
            }

            try
            {
                // A null delegate or a null result returns the original array unchanged.
                return ByteArrayConversionFunction?.Invoke(byteArrayValue) ?? value;
            }
            catch (Exception)
            {
                return byteArrayValue.ToDebugString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
