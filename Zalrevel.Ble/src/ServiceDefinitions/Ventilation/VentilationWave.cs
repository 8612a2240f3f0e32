/*
 * Decodes one ventilation wave sample into a shared time stamp and int value, from either an old
 * five-byte payload or a newer six-byte one.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class VentilationWave
    {
        public uint TimeStamp { get; set; }
        public int Value { get; set; }
    }

    public class VentilationWaveOld : VentilationWave, IPredefinedReadableCharacteristicObject
    {
        private readonly int _ventilationIncrement = 5;

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            TimeStamp = byteArray.ToUInt32(ref pos);
            // A raw byte of 40 becomes 200, so old samples move in steps of five up to 1275.
            Value = byteArray.ToByte(ref pos) * _ventilationIncrement;
        }
    }

    public class VentilationWaveOneMl : VentilationWave, IPredefinedReadableCharacteristicObject
    {
        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            TimeStamp = byteArray.ToUInt32(ref pos);
            // The newer format reads the value unscaled from a full ushort.
            Value = byteArray.ToUInt16(ref pos);
        }
    }
}
