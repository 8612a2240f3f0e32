/*
 * Decodes a bound byte array as UTF-8 text from offset zero; failures show the debug string.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Life.Converters.ByteArray
{
    public class ByteArrayToUtf8StringConverter : ByteArrayConverter
    {
        protected override Func<byte[], object> ByteArrayConversionFunction { get; } = bytes => bytes.ToUtf8String(0, -1);
    }
}
