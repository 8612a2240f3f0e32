/*
 * Decodes a packed binary power reading, reading five fields in a fixed order through one shared
 * cursor. Two availability flags are derived from sentinel values.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuPowerParameters : IPredefinedReadableCharacteristicObject
    {
        public uint ExternalVoltage { get; private set; }
        public uint PumpMotorVoltage { get; private set; }
        public uint PumpMotorCurrent { get; private set; }
        public sbyte PumpMotorTemperature { get; private set; }
        public uint SystemVoltage { get; private set; }
        public bool IsPumpMotorCurrentAvailable { get; set; }
        public bool IsPumpMotorTemperatureAvailable { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // Null or empty input returns early and leaves all properties unchanged.
            if (byteArray is null || !byteArray.Any()) return;

            var index = 0;
            // The read order is the byte layout, so reordering these lines misreads every later
            // field.
            ExternalVoltage    = byteArray.ToUInt16(ref index);
            PumpMotorVoltage   = byteArray.ToUInt16(ref index);
            PumpMotorCurrent   = byteArray.ToUInt16(ref index);
            PumpMotorTemperature = byteArray.ToSByte(ref index);
            SystemVoltage      = byteArray.ToUInt16(ref index);
            // 65535, the UInt16 maximum, is treated as "no motor current reading", and 127, the
            // SByte maximum, as "no temperature reading".
            IsPumpMotorCurrentAvailable = PumpMotorCurrent != 65535u;
            IsPumpMotorTemperatureAvailable = PumpMotorTemperature != 127;
        }
    }
}
