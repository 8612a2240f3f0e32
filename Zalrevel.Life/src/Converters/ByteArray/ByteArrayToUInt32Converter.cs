/*
 * Reads a UInt32 from offset zero of a bound byte array; failures show the debug string.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Life.Converters.ByteArray
{
    public class ByteArrayToUInt32Converter : ByteArrayConverter
    {
        protected override Func<byte[], object> ByteArrayConversionFunction { get; } = bytes => bytes.ToUInt32(0);
    }
}
