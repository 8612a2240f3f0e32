/*
 * Holds a compression depth window and two switches. It converts them to and from four fields in a
 * fixed order: lower limit, upper limit, then the two booleans. Both methods use this same order,
 * which is what lets a value that was read be written back unchanged.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class CompressionDepthGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte LowerLimit { get; set; }
        public byte UpperLimit { get; set; }
        public bool DisableScorePenaltyOnToDeep { get; set; }
        public bool UseRelativeDepth { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            LowerLimit = byteArray.ToByte(ref offset);
            UpperLimit = byteArray.ToByte(ref offset);
            // The flags follow the limits; swapping these two reads would swap the meaning of the
            // two switches.
            DisableScorePenaltyOnToDeep = byteArray.ToBoolean(ref offset);
            UseRelativeDepth = byteArray.ToBoolean(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(LowerLimit)
                .Append(UpperLimit)
                .Append(DisableScorePenaltyOnToDeep)
                .Append(UseRelativeDepth)
                .ToByteArray();
        }

        /// <summary>
        /// Prints the four fields in payload order.
        /// </summary>
        public override string ToString()
        {
            return $"{LowerLimit}, {UpperLimit}, {DisableScorePenaltyOnToDeep}, {UseRelativeDepth}";
        }
    }
}
