/*
 * Decodes a depth statistics payload: a one-byte average, a four-byte float standard deviation,
 * then four one-byte percentages, nine bytes in all.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class CompressionDepthStatistics : IPredefinedReadableCharacteristicObject
    {
        public byte AverageCompressionDepth { get; set; }
        public float StdDevCompressionDepth { get; set; }
        public byte PctAdequateDepth { get; set; }
        public byte PctTooShallowDepth { get; set; }
        public byte PctTooDeepDepth { get; set; }
        public byte PctCompWithCompleteRelease { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;

            AverageCompressionDepth = byteArray.ToByte(ref pos);
            // The float sits between single bytes, so it occupies offsets 1 to 4 and the four
            // percentages follow at offsets 5 to 8.
            StdDevCompressionDepth = byteArray.ToSingle(ref pos);
            PctAdequateDepth = byteArray.ToByte(ref pos);
            PctTooShallowDepth = byteArray.ToByte(ref pos);
            PctTooDeepDepth = byteArray.ToByte(ref pos);
            PctCompWithCompleteRelease = byteArray.ToByte(ref pos);
        }
    }
}
