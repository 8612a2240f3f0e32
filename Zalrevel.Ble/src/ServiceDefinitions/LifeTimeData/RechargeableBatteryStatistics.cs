/*
 * Decodes fourteen consecutive 16-bit values about a rechargeable battery's lifetime: cycle and
 * charge counters, accumulated charge times, average level percentages, a critical-level counter,
 * accumulated discharge, design and full-charge capacity, and a disconnect counter. There is no
 * encoder. The fields are read strictly in declaration order through one shared offset, making a
 * 28-byte payload.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class RechargeableBatteryStatistics : IPredefinedReadableCharacteristicObject
    {
        public ushort CycleCounter { get; set; }
        public ushort SlowChargeCounter { get; set; }
        public ushort FastChargeCounter { get; set; }
        public ushort AccumulatedSlowChargeTimeHours { get; set; }
        public ushort AccumulatedFastChargeTimeHours { get; set; }
        public ushort AccumulatedChargeTimeDuringLowTemperatureHours { get; set; }
        public ushort AccumulatedChargeTimeDuringHighTemperatureHours { get; set; }
        public ushort AvgMinLevelPercent { get; set; }
        public ushort AvgMaxLevelPercent { get; set; }
        public ushort CriticalBatteryLevelCounter { get; set; }
        public ushort AccumulatedDischargeCurrentAh { get; set; }
        public ushort DesignCapacityMAh { get; set; }
        public ushort FullChargeCapacityMAh { get; set; }
        public ushort BatteryDisconnectCounter { get; set; }

        /// <summary>
        /// Nothing but the call order marks where each value starts, so moving or adding a read
        /// shifts every later field by two bytes.
        /// </summary>
        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            CycleCounter = byteArray.ToUInt16(ref offset);
            SlowChargeCounter = byteArray.ToUInt16(ref offset);
            FastChargeCounter = byteArray.ToUInt16(ref offset);
            AccumulatedSlowChargeTimeHours = byteArray.ToUInt16(ref offset);
            AccumulatedFastChargeTimeHours = byteArray.ToUInt16(ref offset);
            AccumulatedChargeTimeDuringLowTemperatureHours = byteArray.ToUInt16(ref offset);
            AccumulatedChargeTimeDuringHighTemperatureHours = byteArray.ToUInt16(ref offset);
            // Held as 16-bit integers like the rest, so these percentages carry no fractional
            // part.
            AvgMinLevelPercent = byteArray.ToUInt16(ref offset);
            AvgMaxLevelPercent = byteArray.ToUInt16(ref offset);
            CriticalBatteryLevelCounter = byteArray.ToUInt16(ref offset);
            AccumulatedDischargeCurrentAh = byteArray.ToUInt16(ref offset);
            // Each call overwrites all fourteen values, so both capacities always come from the
            // same read.
            DesignCapacityMAh = byteArray.ToUInt16(ref offset);
            FullChargeCapacityMAh = byteArray.ToUInt16(ref offset);
            BatteryDisconnectCounter = byteArray.ToUInt16(ref offset);
        }
    }
}
