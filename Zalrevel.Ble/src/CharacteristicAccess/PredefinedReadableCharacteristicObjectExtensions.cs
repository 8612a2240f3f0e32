/*
 * Builds a new T and fills it from bytes, reporting success instead of throwing.
 */
using System;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.CharacteristicAccess
{
    public static class PredefinedReadableCharacteristicObjectExtensions
    {
        public static bool TryParseFromBytes<T>(byte[] byteArray, out T output) where T : IPredefinedReadableCharacteristicObject, new()
        {
            // Output is set to a new instance even when parsing fails, so on false it may hold
            // partly filled data.
            output = new T();
            try
            {
                output.FromByteArray(byteArray);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
    }
}
