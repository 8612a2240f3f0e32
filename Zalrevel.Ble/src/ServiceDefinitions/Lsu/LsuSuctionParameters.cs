/*
 * Decodes the vacuum setting and the current vacuum as two 16-bit values, widened into uint
 * properties.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuSuctionParameters : IPredefinedReadableCharacteristicObject
    {
        public uint VacuumSetting { get; private set; }
        public uint Vacuum { get; private set; }

        public void FromByteArray(byte[] byteArray)
        {
            // A null or empty payload is ignored, and the previous values, zero at first, stay in
            // place.
            if (byteArray == null || !byteArray.Any())
                return;
            var offset = 0;
            VacuumSetting = byteArray.ToUInt16(ref offset);
            Vacuum = byteArray.ToUInt16(ref offset);
        }
    }
}
