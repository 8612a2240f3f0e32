/*
 * Holds an acceptable release depth as one byte and an acceptable release force as a 16-bit value.
 * Both are read and written in that order, so the depth leads the three-byte payload.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class CompressionReleaseGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte AcceptableReleaseDepth { get; set; }
        /// <summary>
        /// The force is 16 bits wide, unlike the depth, so it can reach 65535.
        /// </summary>
        public ushort AcceptableReleaseForce { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            AcceptableReleaseDepth = byteArray.ToByte(ref offset);
            AcceptableReleaseForce = byteArray.ToUInt16(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(AcceptableReleaseDepth)
                .Append(AcceptableReleaseForce)
                .ToByteArray();
        }

        public override string ToString()
        {
            return $"{AcceptableReleaseDepth}, {AcceptableReleaseForce}";
        }
    }
}
