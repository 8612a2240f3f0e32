/*
 * Converts three scoring switches and a two-bit pre-ventilation choice to and from a packed bit
 * field. FromByteArray expands the incoming bytes into single bits and reads them at fixed
 * positions. ToByteArray sets the same positions in a fresh bit array and folds it into one
 * integer, which ByteArrayBuilder turns into bytes. Both methods share the bit layout listed in
 * their comments, so a change to one must be mirrored in the other.
 */
using System;
using System.Collections;
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class BlsClientOverrideSettings : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public bool IsHandPositionScoringEnabled { get; set; }
        public bool IsInflationTimeScoringEnabled { get; set; }
        public bool IsVentilationVolumeShallowScoringEnabled { get; set; }
        public PreVentilationsUsageCommand PreVentilationsUsage { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // BitArray numbers bits least significant first within each byte, so bit 0 is the low
            // bit of byteArray[0]. The reads below need at least one byte; an empty array leaves
            // no bits and indexing throws.
            var bitArray = new BitArray(byteArray);
            var bitArrayAsInts = bitArray.Cast<bool>().Select(bit => bit == false ? 0 : 1).ToArray();
            // [0] IsHandPositionScoringEnabled
            // [1] IsInflationTimeScoringEnabled
            // [2] IsVentilationVolumeShallowScoringEnabled
            // [3] N/A (padding)
            // [4] PreVentilationsUsage first bit
            // [5] PreVentilationsUsage second bit
            // [6 - 30] N/A
            // [31] N/A (padding)
            IsHandPositionScoringEnabled = bitArrayAsInts[0] == 1;
            IsInflationTimeScoringEnabled = bitArrayAsInts[1] == 1;
            IsVentilationVolumeShallowScoringEnabled = bitArrayAsInts[2] == 1;
            // Bit 5 is the high bit and bit 4 the low bit of the value. A first byte of 0x25 sets
            // bits 0, 2 and 5: hand position and shallow-volume scoring are on, inflation time is
            // off, and 1*2+0 = 2 is cast to the enum.
            PreVentilationsUsage = (PreVentilationsUsageCommand) (bitArrayAsInts[5] * 2 + bitArrayAsInts[4]);
        }

        public byte[] ToByteArray()
        {
            // Five ints give a 160-bit array that starts all false, so every position not assigned
            // below, including padding bit 3, goes out as zero.
            var bitArray = new BitArray(new int[5]);
            // [0] IsHandPositionScoringEnabled
            // [1] IsInflationTimeScoringEnabled
            // [2] IsVentilationVolumeShallowScoringEnabled
            // [3] N/A (padding)
            // [4] PreVentilationsUsage first bit
            // [5] PreVentilationsUsage second bit
            bitArray[0] = IsHandPositionScoringEnabled;
            bitArray[1] = IsInflationTimeScoringEnabled;
            bitArray[2] = IsVentilationVolumeShallowScoringEnabled;
            switch (PreVentilationsUsage)
            {
                case PreVentilationsUsageCommand.No:
                    bitArray[4] = false;
                    bitArray[5] = false;
                    break;
                case PreVentilationsUsageCommand.AllowPreVents:
                    bitArray[4] = true;
                    bitArray[5] = false;
                    break;
                case PreVentilationsUsageCommand.AllowPreVentsButScoreOnlyOnNumber:
                    bitArray[4] = false;
                    bitArray[5] = true;
                    break;
                case PreVentilationsUsageCommand.AllowPreVentsButIgnore:
                    bitArray[4] = true;
                    bitArray[5] = true;
                    break;
                default:
                    // Any value outside the four listed members stops encoding here instead of
                    // producing an undefined bit pair.
                    throw new ArgumentOutOfRangeException();
            }
            return new ByteArrayBuilder().Append(GetIntFromBitArray(bitArray)).ToByteArray();
        }

        private int GetIntFromBitArray(BitArray bitArray)
        {
            var value = 0;
            // Sums 2^i for each set bit. Only positions 0 to 5 can be true, so the result stays
            // below 64; for example, all three flags on with AllowPreVents gives 1+2+4+16 = 23.
            for (var i = 0; i < bitArray.Count; ++i)
                if (bitArray[i])
                    value += Convert.ToInt16(Math.Pow(2, i));
            return value;
        }
    }
}
