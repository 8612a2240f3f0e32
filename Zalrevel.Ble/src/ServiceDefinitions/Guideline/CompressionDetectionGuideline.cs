/*
 * Decodes a read-only payload holding the minimum depth and minimum force for compression
 * detection, read in that order; there is no encoder.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class CompressionDetectionGuideline : IPredefinedReadableCharacteristicObject
    {
        public byte MinimumDepthForCompressionDetection { get; set; }
        public byte MinimumForceForCompressionDetection { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            MinimumDepthForCompressionDetection = byteArray.ToByte(ref offset);
            MinimumForceForCompressionDetection = byteArray.ToByte(ref offset);
        }

        /// <summary>
        /// Prints depth then force.
        /// </summary>
        public override string ToString()
        {
            return $"{MinimumDepthForCompressionDetection}, {MinimumForceForCompressionDetection}";
        }
    }
}
