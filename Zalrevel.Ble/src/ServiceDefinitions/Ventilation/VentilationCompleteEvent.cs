/*
 * Holds one completed ventilation in a shared base type, with two decoders for two payload formats
 * that differ only in how peak volume is encoded.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class VentilationCompleteEvent
    {
        public uint StartTime { get; set; }
        public ushort InflationTime { get; set; }
        public int PeakVolume { get; set; }
        public byte VentilationRate { get; set; }
    }

    public class VentilationCompleteEventOld : VentilationCompleteEvent, IPredefinedReadableCharacteristicObject
    {
        /// <summary>
        /// The old format stores volume as one byte in steps of five: a raw 100 becomes 500,
        /// capping the range at 1275, and the whole payload is eight bytes.
        /// </summary>
        private readonly int _ventilationIncrement = 5;

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            StartTime = byteArray.ToUInt32(ref pos);
            InflationTime = byteArray.ToUInt16(ref pos);
            PeakVolume = byteArray.ToByte(ref pos) * _ventilationIncrement;
            VentilationRate = byteArray.ToByte(ref pos);
        }
    }

    public class VentilationCompleteEventOneMl : VentilationCompleteEvent, IPredefinedReadableCharacteristicObject
    {
        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            StartTime = byteArray.ToUInt32(ref pos);
            InflationTime = byteArray.ToUInt16(ref pos);
            // The newer format gives volume a full ushort, so the payload is nine bytes and values
            // reach 65535 with no scaling.
            PeakVolume = byteArray.ToUInt16(ref pos);
            VentilationRate = byteArray.ToByte(ref pos);
        }
    }
}
