/*
 * Holds the lower and upper compression-rate limits and converts them to and from a two-byte
 * payload, with the lower limit first.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class CompressionRateGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        /// <summary>
        /// UpperLimit is declared first, but both methods put LowerLimit at byte 0 and UpperLimit
        /// at byte 1. Declaration order has no effect on the payload.
        /// </summary>
        public byte UpperLimit { get; set; }
        public byte LowerLimit { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            LowerLimit = byteArray.ToByte(ref offset);
            UpperLimit = byteArray.ToByte(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(LowerLimit)
                .Append(UpperLimit)
                .ToByteArray();
        }

        public override string ToString()
        {
            return $"{LowerLimit}, {UpperLimit}";
        }
    }
}
