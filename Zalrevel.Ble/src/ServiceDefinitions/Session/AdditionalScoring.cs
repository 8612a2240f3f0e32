/*
 * Decodes a four-byte characteristic payload into four score-reduction values, one unsigned byte
 * each, read in declaration order.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class AdditionalScoring : IPredefinedReadableCharacteristicObject
    {
        public byte InflationTimeSlowScoreReduction { get; set; }
        public byte InflationTimeFastScoreReduction { get; set; }
        public byte VentsPerMinuteSlowScoreReduction { get; set; }
        public byte VentsPerMinuteFastScoreReduction { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // pos is passed by ref to every read, so each value starts where the previous one
            // ended: bytes 0, 1, 2 and 3 map to the four properties in order.
            var pos = 0;

            InflationTimeSlowScoreReduction = byteArray.ToByte(ref pos);
            InflationTimeFastScoreReduction = byteArray.ToByte(ref pos);
            VentsPerMinuteSlowScoreReduction = byteArray.ToByte(ref pos);
            VentsPerMinuteFastScoreReduction = byteArray.ToByte(ref pos);
        }
    }
}
