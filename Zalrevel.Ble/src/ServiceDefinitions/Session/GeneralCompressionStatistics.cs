/*
 * Decodes a compression summary payload of eight consecutive unsigned 16-bit counts followed by
 * one byte, seventeen bytes in all, filling the properties in declaration order through a shared
 * position.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class GeneralCompressionStatistics : IPredefinedReadableCharacteristicObject
    {
        public ushort TotalNumberOfCompressions { get; set; }
        public ushort TotalNumberOfCompressionCycles { get; set; }
        public ushort AverageNumberOfCompressionsPerCycle { get; set; }
        public ushort MinNumberOfCompressionsPerCycle { get; set; }
        public ushort MaxNumberOfCompressionsPerCycle { get; set; }
        public ushort NumberOfCompressionInactivityPeriods { get; set; }
        public ushort NumberOfCompressionsWithNoErrors { get; set; }
        public ushort HandsOnTime { get; set; }
        public ushort PercentHandsOnTime { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;

            // Each ushort read takes two bytes, so the eight counts sit at offsets 0, 2, 4 and so
            // on up to 14.
            TotalNumberOfCompressions = byteArray.ToUInt16(ref pos);
            TotalNumberOfCompressionCycles = byteArray.ToUInt16(ref pos);
            AverageNumberOfCompressionsPerCycle = byteArray.ToUInt16(ref pos);
            MinNumberOfCompressionsPerCycle = byteArray.ToUInt16(ref pos);
            MaxNumberOfCompressionsPerCycle = byteArray.ToUInt16(ref pos);
            NumberOfCompressionInactivityPeriods = byteArray.ToUInt16(ref pos);
            NumberOfCompressionsWithNoErrors = byteArray.ToUInt16(ref pos);
            HandsOnTime = byteArray.ToUInt16(ref pos);
            // PercentHandsOnTime is a ushort but is read from the single byte at offset 16, so it
            // only ever holds 0 to 255.
            PercentHandsOnTime = byteArray.ToByte(ref pos);
        }
    }
}
