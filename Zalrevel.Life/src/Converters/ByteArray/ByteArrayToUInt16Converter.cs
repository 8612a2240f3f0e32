/*
 * Reads a UInt16 from offset zero of a bound byte array; failures show the debug string.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Life.Converters.ByteArray
{
    public class ByteArrayToUInt16Converter : ByteArrayConverter
    {
        protected override Func<byte[], object> ByteArrayConversionFunction { get; } = bytes => bytes.ToUInt16(0);
    }
}
