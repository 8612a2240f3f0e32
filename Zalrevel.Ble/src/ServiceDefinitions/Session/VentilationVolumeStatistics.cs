/*
 * Decodes a binary ventilation volume summary: a 16-bit average, a float standard deviation, and
 * three byte percentages for adequate, shallow and excessive volumes. All are read in a fixed
 * order with one cursor.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class VentilationVolumeStatistics: IPredefinedReadableCharacteristicObject
    {
        public ushort AvgVentilationVolume { get; set; }
        public float StdDevVentilationVolume { get; set; }
        public byte PctVentilationAdequateVolume { get; set; }
        public byte PctVentilationShallowVolume { get; set; }
        public byte PctVentilationExcessiveVolume { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var startIndex = 0;

            AvgVentilationVolume = byteArray.ToUInt16(ref startIndex);
            // The float follows the 16-bit average. Changing either field's type shifts where the
            // percentages are read.
            StdDevVentilationVolume = byteArray.ToSingle(ref startIndex);
            PctVentilationAdequateVolume = byteArray.ToByte(ref startIndex);
            PctVentilationShallowVolume = byteArray.ToByte(ref startIndex);
            PctVentilationExcessiveVolume = byteArray.ToByte(ref startIndex);
        }
    }
}
