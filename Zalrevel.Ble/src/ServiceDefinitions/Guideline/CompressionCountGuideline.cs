/*
 * Holds the compressions-per-cycle counts for single-rescuer and two-rescuer CPR and the minimum
 * for compressions-only CPR. It converts them to and from a payload of two single bytes followed
 * by one 16-bit value. FromByteArray and ToByteArray walk the fields in the same order, and that
 * order defines the layout.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class CompressionCountGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte NumberOfCompressionsPerCycleForSingleRescuerCpr { get; set; }
        public byte NumberOfCompressionsPerCycleForTwoRescuerCpr { get; set; }
        public ushort MinimumNumberOfCompressionsPerCycleForCompressionsOnly { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            NumberOfCompressionsPerCycleForSingleRescuerCpr = byteArray.ToByte(ref offset);
            NumberOfCompressionsPerCycleForTwoRescuerCpr = byteArray.ToByte(ref offset);
            // Read through the same offset after the two byte-sized counts, so this 16-bit value
            // takes the bytes that follow them.
            MinimumNumberOfCompressionsPerCycleForCompressionsOnly = byteArray.ToUInt16(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(NumberOfCompressionsPerCycleForSingleRescuerCpr)
                .Append(NumberOfCompressionsPerCycleForTwoRescuerCpr)
                .Append(MinimumNumberOfCompressionsPerCycleForCompressionsOnly)
                .ToByteArray();
        }

        /// <summary>
        /// Lists the three values in payload order, comma-separated.
        /// </summary>
        public override string ToString()
        {
            return $"{NumberOfCompressionsPerCycleForSingleRescuerCpr}, {NumberOfCompressionsPerCycleForTwoRescuerCpr}, {MinimumNumberOfCompressionsPerCycleForCompressionsOnly}";
        }
    }
}
