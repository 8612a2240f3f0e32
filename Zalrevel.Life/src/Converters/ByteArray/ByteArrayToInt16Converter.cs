/*
 * Reads an Int16 from offset zero of a bound byte array; failures show the debug string.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Life.Converters.ByteArray
{
    public class ByteArrayToInt16Converter : ByteArrayConverter
    {
        protected override Func<byte[], object> ByteArrayConversionFunction { get; } = bytes => bytes.ToInt16(0);
    }
}
