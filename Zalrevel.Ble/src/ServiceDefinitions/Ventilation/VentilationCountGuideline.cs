/*
 * Converts three ventilation-count settings to and from a byte payload: two single-byte counts
 * followed by one 16-bit count. Reading and writing use the same field order, so a
 * read-modify-write of a characteristic value round-trips.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Zalrevel.Helpers.SystemOfUnitsEncoding;

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    /// <summary>this is the current approach that manikins take to determine how many ventilations to be administered in each
    /// cycle by the protocol that is in use</summary>
    public class VentilationCountGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte NumberOfVentilationsPerCycleForSingleRescuerCpr { get; set; }

        public byte NumberOfVentilationsPerCycleForTwoRescuerCpr { get; set; }

        public ushort MinimumNumberOfVentilationsForVentilationsOnly { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // The position starts at 0 and each ToByte or ToUInt16 call advances it through ref,
            // so the reads must stay in the same order as the appends in ToByteArray.
            var byteArrayParsePosition = 0;
            NumberOfVentilationsPerCycleForSingleRescuerCpr     = byteArray.ToByte(ref byteArrayParsePosition);
            NumberOfVentilationsPerCycleForTwoRescuerCpr        = byteArray.ToByte(ref byteArrayParsePosition);
            MinimumNumberOfVentilationsForVentilationsOnly      = byteArray.ToUInt16(ref byteArrayParsePosition);
        }

        /// <summary>
        /// Appends fields in the exact order FromByteArray reads them; changing the order or a
        /// field's type on one side only breaks the round trip.
        /// </summary>
        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(NumberOfVentilationsPerCycleForSingleRescuerCpr)
                .Append(NumberOfVentilationsPerCycleForTwoRescuerCpr)
                .Append(MinimumNumberOfVentilationsForVentilationsOnly)
                .ToByteArray();
        }
    }
}
