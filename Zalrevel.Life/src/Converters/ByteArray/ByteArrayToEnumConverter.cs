using System;
using System.Collections.Generic;
using System.Globalization;
using Zalrevel.Helpers;

namespace Zalrevel.Life.Converters.ByteArray
{
    public class ByteArrayToEnumConverter : ByteArrayConverter
    {
        protected override Func<byte[],object> ByteArrayConversionFunction { get; }

        /// <summary>
        /// The parameter must be the enum Type, and only the first byte is examined.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is not byte[] byteArrayValue)
            {
                return value;
            }

            // A missing parameter or an empty array gives the debug dump rather than an empty
            // list.
            if (parameter is not Type enumType || byteArrayValue.Length == 0)
            {
                return byteArrayValue.ToDebugString();
            }

            var list = new List<string>();

            foreach (var enumValue in Enum.GetValues(enumType)) //The grouping of bits - what flags are present
            {
                // The member value is widened to long so that enums of any signed underlying
                // type up to int64 can be compared with the first byte.
                var value1 = System.Convert.ToInt64(enumValue);
                var value2 = byteArrayValue[0];

                // A member is listed only when all its bits are set. With a first byte of 0x05,
                // members 0x01, 0x04 and 0x05 match but 0x02 does not. A zero-valued member always
                // matches.
                if ((value1 & value2) == value1)
                {
                    list.Add(Enum.GetName(enumType,enumValue));
                }
            }

            return string.Join(" ,", list);
        }
    }
}
