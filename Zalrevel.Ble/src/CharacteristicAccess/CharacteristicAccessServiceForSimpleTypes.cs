/*
 * Byte conversion whose two directions are supplied by the caller as delegates.
 */
using System;

namespace Zalrevel.Ble.CharacteristicAccess
{
    internal class CharacteristicAccessServiceForSimpleTypes<T> : CharacteristicAccessService<T>
    {
        /// <summary>
        /// The delegates are stored as given and are called directly on every conversion, so a null
        /// delegate fails only when that conversion is first used.
        /// </summary>
        public CharacteristicAccessServiceForSimpleTypes(Guid characteristicId, string name, Func<T, byte[]> bufferWriter, Func<byte[], T> bufferReader) : base(characteristicId, name)
        {
            ToBytesConversion = bufferWriter;
            FromBytesConversion = bufferReader;
        }

        private Func<T, byte[]> ToBytesConversion { get; }
        private Func<byte[], T> FromBytesConversion { get; }

        internal override byte[] ToBytes(T input)
        {
            return ToBytesConversion(input);
        }

        internal override T FromBytes(byte[] value)
        {
            return FromBytesConversion(value);
        }
    }
}
