/*
 * Decodes a binary ventilation rate summary: a byte average, a float standard deviation and three
 * byte percentages, read in a fixed order with one cursor.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class VentilationRateStatistics: IPredefinedReadableCharacteristicObject
    {
        public byte AvgVentilationRate { get; set; }
        public float StdDevVentilationRate { get; set; }
        public byte PctVentilationAdequateRate { get; set; }
        public byte PctVentilationTooSlow { get; set; }
        public byte PctVentilationTooFast { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var startIndex = 0;

            AvgVentilationRate = byteArray.ToByte(ref startIndex);
            // The float sits between byte fields, and the width ToSingle consumes decides where
            // the three percentages begin.
            StdDevVentilationRate = byteArray.ToSingle(ref startIndex);
            PctVentilationAdequateRate = byteArray.ToByte(ref startIndex);
            PctVentilationTooSlow = byteArray.ToByte(ref startIndex);
            PctVentilationTooFast = byteArray.ToByte(ref startIndex);
        }
    }
}
