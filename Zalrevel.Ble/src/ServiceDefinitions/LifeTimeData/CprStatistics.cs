/*
 * Decodes lifetime compression and ventilation counts as two 32-bit values, read in that order
 * from an eight-byte read-only payload.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.LifeTimeData
{
    public class CprStatistics : IPredefinedReadableCharacteristicObject
    {
        public uint CompressionsCounter { get; set; }
        public uint VentilationsCounter { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            CompressionsCounter = byteArray.ToUInt32(ref offset);
            VentilationsCounter = byteArray.ToUInt32(ref offset);
        }
    }
}
