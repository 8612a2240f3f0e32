/*
 * Decodes one six-byte pressure wave sample: a 32-bit time stamp at offset 0 followed by a 16-bit
 * value at offset 4.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class VentilationPressureWave : IPredefinedReadableCharacteristicObject
    {
        public uint TimeStamp { get; set; }
        public ushort Value { get; set; }


        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            TimeStamp = byteArray.ToUInt32(ref pos);
            Value = byteArray.ToUInt16(ref pos);
        }
    }
}
