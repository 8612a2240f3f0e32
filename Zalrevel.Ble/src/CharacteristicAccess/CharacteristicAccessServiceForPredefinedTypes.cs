/*
 * Byte conversion for types that serialise themselves through the predefined readable and writable
 * characteristic object interfaces, with errors logged and then rethrown.
 */
using System;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.CharacteristicAccess
{
    internal class CharacteristicAccessServiceForPredefinedTypes<T> : CharacteristicAccessService<T> where T : new()
    {
        public CharacteristicAccessServiceForPredefinedTypes(Guid characteristicId, string name) : base(characteristicId, name)
        {
        }

        internal override byte[] ToBytes(T input)
        {
            try
            {
                // The 'as' cast gives null when T does not implement the writable interface, so
                // ToBytes then returns null instead of throwing.
                return (input as IPredefinedWritableCharacteristicObject)?.ToByteArray();
            }
            catch (Exception e)
            {
                Logger.Warn($"Error occured parsing {input} of type {typeof(T)} into bytes" , nameof(CharacteristicAccess) , e);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        internal override T FromBytes(byte[] value)
        {
            // When T does not implement the readable interface, this freshly constructed instance
            // is returned untouched.
            var item = new T();
            try
            {
                (item as IPredefinedReadableCharacteristicObject)?.FromByteArray(value);
            }
            catch (Exception e)
            {
                Logger.Warn($"Error occured parsing {value.ToDebugString()} into {typeof(T)}" , nameof(CharacteristicAccess) , e);
                throw;
            }

            return item;
        }
    }
}
