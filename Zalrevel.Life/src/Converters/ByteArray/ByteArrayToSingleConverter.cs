/*
 * Reads a single-precision float from offset zero of a bound byte array; failures show the debug
 * string.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Life.Converters.ByteArray
{
    public class ByteArrayToSingleConverter : ByteArrayConverter
    {
        protected override Func<byte[], object> ByteArrayConversionFunction { get; } = bytes => bytes.ToSingle(0);
    }
}
