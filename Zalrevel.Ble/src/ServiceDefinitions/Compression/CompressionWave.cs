/*
 * A read-only characteristic sample that pairs a UInt32 timestamp with a one-byte value.
 * FromByteArray reads them in that order from the start of the array.
 */
using System;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Compression
{
    public class CompressionWave : IPredefinedReadableCharacteristicObject
    {
        public UInt32 TimeStamp { get; set; }
        public byte Value { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            TimeStamp = byteArray.ToUInt32(ref position);
            Value = byteArray.ToByte(ref position);
        }
    }
}
