/*
 * Decodes a packed binary battery reading into typed properties. Fields are read in a fixed order
 * through one shared cursor, and two availability flags are derived from sentinel values in the
 * decoded readings.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuBatteryParameters : IPredefinedReadableCharacteristicObject
    {
        public uint BatteryVoltage { get; private set; }
        public int BatteryCurrent { get; private set; }
        public sbyte BatteryTemperature { get; private set; }
        public uint ChargingVoltage { get; private set; }
        public LsuChargingState ChargingState { get; private set; }
        public bool IsBatteryCurrentAvailable { get; private set; }
        public bool IsBatteryTemperatureAvailable { get; private set; }

        public void FromByteArray(byte[] byteArray)
        {
            // Null or empty input returns early and leaves every property at its previous value.
            if (byteArray is null || !byteArray.Any()) return;

            var index = 0;
            // The read order is the byte layout, so reordering these lines misreads every later
            // field.
            BatteryVoltage   = byteArray.ToUInt16(ref index);
            BatteryCurrent   = byteArray.ToInt16(ref index);
            BatteryTemperature = byteArray.ToSByte(ref index);
            ChargingVoltage  = byteArray.ToUInt16(ref index);
            ChargingState    = byteArray.ToEnum<LsuChargingState>(ref index);
            // The code treats 32767, the Int16 maximum, as "no current reading". It treats 127,
            // the SByte maximum, the same way for temperature.
            IsBatteryCurrentAvailable = BatteryCurrent != 32767;
            IsBatteryTemperatureAvailable = BatteryTemperature != 127;
        }
    }
}
