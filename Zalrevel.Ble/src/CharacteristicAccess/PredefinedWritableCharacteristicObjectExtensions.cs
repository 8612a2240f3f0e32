/*
 * Serialises a writable characteristic object to bytes, reporting success instead of throwing.
 */
using System;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.CharacteristicAccess
{
    public static class PredefinedWritableCharacteristicObjectExtensions
    {
        public static bool TryConvertToByteArray<T>(T input, out byte[] byteArray) where T : IPredefinedWritableCharacteristicObject
        {
            try
            {
                byteArray = input.ToByteArray();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // On failure the out array is null, so callers must check the return value before
                // using it.
                byteArray = null;
                return false;
            }
        }
    }
}
