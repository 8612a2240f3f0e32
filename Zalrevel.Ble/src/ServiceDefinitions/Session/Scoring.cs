/*
 * Decodes a variable-length binary score record: a flags value, a total score, then up to two
 * optional blocks of single-byte scores. The flags decide which blocks are present. One cursor
 * runs through the blocks in order, so the ventilation block starts wherever the compression block
 * ended. Properties of an absent block keep their earlier values.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class Scoring : IPredefinedReadableCharacteristicObject
    {
        public ScoringFlags Flags { get; set; }
        public byte TotalScore { get; set; }
        public byte CompressionScore { get; set; }
        public byte FlowFractionScoreReduction { get; set; }
        public byte CompReleaseReductionScore { get; set; }
        public byte CompDepthScoreReduction { get; set; }
        public byte CompDeepDepthScoreReduction { get; set; }
        public byte CompDepthStrokeLengthScoreReduction { get; set; }
        public byte CompRateLowScoreReduction { get; set; }
        public byte CompRateHighScoreReduction { get; set; }
        public byte CompHandPosScoreReduction { get; set; }
        public byte CompCyclesScoreReduction { get; set; }
        public byte VentilationScore { get; set; }
        public byte VentShallowScoreReduction { get; set; }
        public byte VentExcessiveScoreReduction { get; set; }
        public byte VentRateLowScoreReduction { get; set; }
        public byte VentRateHighScoreReduction { get; set; }
        public byte VentCyclesScoreReduction { get; set; }
        public byte PreVentsTooFewScoreReduction { get; set; }
        public byte PreVentsTooManyScoreReduction { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var startIndex = 0;

            // Flags are read first because they fix the layout of everything after the total
            // score.
            Flags = byteArray.ToEnum<ScoringFlags>(ref startIndex);
            TotalScore = byteArray.ToByte(ref startIndex);

            // The compression block is ten single-byte values: a compression score followed by
            // nine reductions. This check must run before the ventilation check, because the
            // cursor order mirrors the payload.
            if (Flags.HasFlag(ScoringFlags.HasCompression))
            {
                CompressionScore = byteArray.ToByte(ref startIndex);
                FlowFractionScoreReduction = byteArray.ToByte(ref startIndex);
                CompReleaseReductionScore = byteArray.ToByte(ref startIndex);
                CompDepthScoreReduction = byteArray.ToByte(ref startIndex);
                CompDeepDepthScoreReduction = byteArray.ToByte(ref startIndex);
                CompDepthStrokeLengthScoreReduction = byteArray.ToByte(ref startIndex);
                CompRateLowScoreReduction = byteArray.ToByte(ref startIndex);
                CompRateHighScoreReduction = byteArray.ToByte(ref startIndex);
                CompHandPosScoreReduction = byteArray.ToByte(ref startIndex);
                CompCyclesScoreReduction = byteArray.ToByte(ref startIndex);
            }
            // Example: with only HasVentilation set, the eight ventilation values follow the total
            // score directly. With both flags set, they start after the ten compression values.
            if (Flags.HasFlag(ScoringFlags.HasVentilation))
            {
                VentilationScore = byteArray.ToByte(ref startIndex);
                VentShallowScoreReduction = byteArray.ToByte(ref startIndex);
                VentExcessiveScoreReduction = byteArray.ToByte(ref startIndex);
                VentRateLowScoreReduction = byteArray.ToByte(ref startIndex);
                VentRateHighScoreReduction = byteArray.ToByte(ref startIndex);
                VentCyclesScoreReduction = byteArray.ToByte(ref startIndex);
                PreVentsTooFewScoreReduction = byteArray.ToByte(ref startIndex);
                PreVentsTooManyScoreReduction = byteArray.ToByte(ref startIndex);
            }
        }
    }
}
