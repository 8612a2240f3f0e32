/*
 * A JSON model of a session's compression statistics: shares in percent for rate, release, depth
 * and hand position, plus average rate and depth, the pause count, the longest pause and the
 * compression to decompression ratio. Every field is nullable and optional, so only the values
 * that are set are written.
 */
using Newtonsoft.Json;

namespace Zalrevel.Events.Models.Common
{
    /// <summary>
    /// Compression statistics of one session.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CprTrainingStatisticsCompressions
    {
        /// <summary>
        /// The three rate percentages are separate fields, and nothing here makes them add up to
        /// 100.
        /// </summary>
        [JsonProperty("too_fast_compression_rate_percentage", Required = Required.Default)]
        public int? TooFastCompressionRatePercentage { get; set; }

        [JsonProperty("too_slow_compression_rate_percentage", Required = Required.Default)]
        public int? TooSlowCompressionRatePercentage { get; set; }

        [JsonProperty("adequate_compression_rate_percentage", Required = Required.Default)]
        public int? AdequateCompressionRatePercentage { get; set; }

        [JsonProperty("average_compression_rate", Required = Required.Default)]
        public int? AverageCompressionRate { get; set; }

        /// <summary>
        /// This is the only fractional field in the class, hence double?; a ratio of 0.5 is written
        /// as 0.5.
        /// </summary>
        [JsonProperty("compression_decompression_ratio", Required = Required.Default)]
        public double? CompressionDecompressionRatio { get; set; }

        [JsonProperty("number_of_hands_off_pauses", Required = Required.Default)]
        public int? NumberOfHandsOffPauses { get; set; }

        /// <summary>
        /// Stored as whole seconds in an int?; the unit appears only in the key name, as it does
        /// for average_depth_mm.
        /// </summary>
        [JsonProperty("longest_pause_in_seconds", Required = Required.Default)]
        public int? LongestPauseInSeconds { get; set; }

        [JsonProperty("adequate_compression_release_percentage", Required = Required.Default)]
        public int? AdequateCompressionReleasePercentage { get; set; }

        [JsonProperty("adequate_depth_percentage", Required = Required.Default)]
        public int? AdequateDepthPercentage { get; set; }

        [JsonProperty("adequate_hand_position_percentage", Required = Required.Default)]
        public int? AdequateHandPositionPercentage { get; set; }

        [JsonProperty("average_depth_mm", Required = Required.Default)]
        public int? AverageDepthMm { get; set; }

        /// <summary>
        /// The too-deep and too-shallow shares sit beside adequate_depth_percentage, and as with
        /// the rates no sum is enforced.
        /// </summary>
        [JsonProperty("too_deep_depth_percentage", Required = Required.Default)]
        public int? TooDeepDepthPercentage { get; set; }

        [JsonProperty("too_shallow_depth_percentage", Required = Required.Default)]
        public int? TooShallowDepthPercentage { get; set; }
    }
}
