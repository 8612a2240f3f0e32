/*
 * Decodes two 16-bit lifetime counters, battery changes then critical battery level, read in that
 * order from a four-byte read-only payload.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class DisposableBatteryStatistics : IPredefinedReadableCharacteristicObject
    {
        public ushort BatteryChangeCounter { get; set; }
        public ushort CriticalBatteryLevelCounter { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            BatteryChangeCounter = byteArray.ToUInt16(ref offset);
            CriticalBatteryLevelCounter = byteArray.ToUInt16(ref offset);
        }
    }
}
