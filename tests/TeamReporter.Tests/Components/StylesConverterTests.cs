/*
 * Looks up converters by key in the Styles resource dictionary and calls them with the invariant
 * culture. The tests check how byte arrays become numbers, text and flag names, and what is
 * returned when there are too few bytes.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xunit;
using Zalrevel.Life;

namespace TeamReporter.Tests.Components
{
    public class StylesConverterTests
    {
        [Flags]
        private enum Signals : byte
        {
            /// <summary>
            /// The flag values are single bits, so the byte 0x05 below holds Power (0x01) and Error
            /// (0x04).
            /// </summary>
            Power = 0x01,
            Link = 0x02,
            Error = 0x04
        }

        private static object Convert(string key, object value, object parameter = null)
        {
            var converter = (IValueConverter)new Styles()[key];
            return converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void The_converters_of_the_styles_convert_byte_arrays()
        {
            Assert.Equal(1234, Convert("ByteArrayToInt32Converter", BitConverter.GetBytes(1234)));
            Assert.Equal("abc", Convert("ByteArrayToUtf8StringConverter", new byte[] { 0x61, 0x62, 0x63 }));
            // The enum type is passed as the converter parameter, and the set flags come back
            // joined in the form the expected string shows.
            Assert.Equal("Power ,Error", Convert("ByteArrayToEnumConverter", new byte[] { 0x05 }, typeof(Signals)));
            Assert.Equal(false, Convert("InvertedBooleanConverter", true));
        }

        [Fact]
        public void A_byte_array_too_short_for_the_type_is_shown_as_its_bytes()
        {
            // Two bytes are fewer than the four an Int32 needs, so the converter returns the bytes
            // as text instead of a number.
            Assert.Equal("[1,2]", Convert("ByteArrayToInt32Converter", new byte[] { 1, 2 }));
        }
    }
}
