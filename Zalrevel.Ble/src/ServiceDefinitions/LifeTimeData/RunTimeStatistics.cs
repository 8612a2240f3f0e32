/*
 * Decodes three 32-bit lifetime values from a twelve-byte read-only payload, in this order:
 * battery runtime minutes, adapter runtime minutes and the power-on count. The read order alone
 * fixes which value each word fills.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class RunTimeStatistics : IPredefinedReadableCharacteristicObject
    {
        public uint RuntimeBatteriesMinutes { get; set; }
        public uint RuntimeAdapterMinutes { get; set; }
        public uint PowerOnCounter { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            RuntimeBatteriesMinutes = byteArray.ToUInt32(ref offset);
            RuntimeAdapterMinutes = byteArray.ToUInt32(ref offset);
            PowerOnCounter = byteArray.ToUInt32(ref offset);
        }
    }
}
