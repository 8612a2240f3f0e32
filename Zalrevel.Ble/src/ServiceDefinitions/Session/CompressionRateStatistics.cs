/*
 * Decodes a rate statistics payload laid out like the depth one minus the release percentage: a
 * byte average, a float deviation and three byte percentages, eight bytes in all.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class CompressionRateStatistics : IPredefinedReadableCharacteristicObject
    {
        public byte AverageCompressionRate { get; set; }
        public float StdDevCompressionRate { get; set; }
        public byte PctAdequateRate { get; set; }
        public byte PctCompressionsTooSlow { get; set; }
        public byte PctCompressionsTooFast { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;

            AverageCompressionRate = byteArray.ToByte(ref pos);
            // Offsets 1 to 4 hold the float; the three percentages then sit at offsets 5, 6 and 7.
            StdDevCompressionRate = byteArray.ToSingle(ref pos);
            PctAdequateRate = byteArray.ToByte(ref pos);
            PctCompressionsTooSlow = byteArray.ToByte(ref pos);
            PctCompressionsTooFast = byteArray.ToByte(ref pos);
        }
    }
}
