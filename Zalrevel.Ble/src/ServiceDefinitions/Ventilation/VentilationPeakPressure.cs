/*
 * Decodes a ten-byte peak pressure record; unlike the other ventilation records, the ushort
 * pressure comes before the uint start time, followed by time to peak and peak volume as ushorts.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class VentilationPeakPressure : IPredefinedReadableCharacteristicObject
    {
        public ushort PeakPressure { get; set; }
        public uint StartTime { get; set; }
        public ushort TimeToPeak { get; set; }
        public ushort PeakVolume { get; set; }


        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            PeakPressure = byteArray.ToUInt16(ref pos);
            StartTime = byteArray.ToUInt32(ref pos);
            TimeToPeak = byteArray.ToUInt16(ref pos);
            PeakVolume = byteArray.ToUInt16(ref pos);
        }
    }
}
