/*
 * Decodes a 32-bit runtime in minutes followed by a 32-bit button press count from an eight-byte
 * read-only payload.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class SkillguideStatistics : IPredefinedReadableCharacteristicObject
    {
        public uint RuntimeMinutes { get; set; }
        public uint ButtonPressCounter { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            RuntimeMinutes = byteArray.ToUInt32(ref offset);
            ButtonPressCounter = byteArray.ToUInt32(ref offset);
        }
    }
}
