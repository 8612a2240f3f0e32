/*
 * Decodes two 32-bit lifetime counters, xiphoid then correct hand position, from an eight-byte
 * read-only payload. The read order decides which counter each word fills.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class HandPositionCharacteristicObject : IPredefinedReadableCharacteristicObject
    {
        public uint XiphoidCounter { get; set; }
        public uint CorrectPositionCounter { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            XiphoidCounter = byteArray.ToUInt32(ref offset);
            CorrectPositionCounter = byteArray.ToUInt32(ref offset);
        }
    }
}
