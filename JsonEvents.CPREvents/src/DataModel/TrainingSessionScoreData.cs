/*
 * Score summary for a training session, written as one flat JSON object. Percentages, averages and
 * the ratio are doubles, and the counts are ints. The class computes nothing, so every figure
 * comes from the caller.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class TrainingSessionScoreData
    {
        /// <summary>
        /// Free text, written as null when unset.
        /// </summary>
        [JsonProperty("hint_for_improvement")]
        public string ImprovementHint { get; set; }

        [JsonProperty("total_score_percentage")]
        public double TotalScorePercentage { get; set; }

        [JsonProperty("compression_score_percentage")]
        public double CompressionScorePercentage { get; set; }

        [JsonProperty("compression_count")]
        public int CompressionCount { get; set; }

        [JsonProperty("ventilation_count")]
        public int VentilationCount { get; set; }

        [JsonProperty("ventilation_score_percentage")]
        public double VentilationScorePercentage { get; set; }

        /// <summary>
        /// This share and the next two split ventilations into volume bands; nothing here checks
        /// that they add up to 100.
        /// </summary>
        [JsonProperty("too_low_volume_percentage")]
        public double VentilationsTooLowVolumePercentage { get; set; }

        [JsonProperty("too_high_volume_percentage")]
        public double VentilationsTooHighVolumePercentage { get; set; }

        [JsonProperty("adequate_volume_percentage")]
        public double VentilationsAdequateVolumePercentage { get; set; }

        [JsonProperty("average_volume_ml")]
        public double AverageVentilationVolumeMl { get; set; }

        [JsonProperty("average_ventilations_per_cycle_count")]
        public int AverageVentilationsPerCycleCount { get; set; }

        [JsonProperty("flow_fraction_percentage")]
        public double FlowFractionPercentage { get; set; }

        [JsonProperty("average_depth_mm")]
        public double AverageCompressionDepthMm { get; set; }

        [JsonProperty("adequate_compression_release_percentage")]
        public double CompressionsCompleteReleasePercentage { get; set; }

        /// <summary>
        /// This share and the two below split compressions by depth; they are stored separately and
        /// their sum is not checked.
        /// </summary>
        [JsonProperty("adequate_depth_percentage")]
        public double CompressionsAdequateDepthPercentage { get; set; }

        [JsonProperty("too_shallow_depth_percentage")]
        public double CompressionsTooShallowPercentage { get; set; }
        [JsonProperty("too_deep_depth_percentage")]
        public double CompressionsTooDeepPercentage { get; set; }

        /// <summary>
        /// This share and the two below split compressions by rate, again with no check on their
        /// sum.
        /// </summary>
        [JsonProperty("adequate_compression_rate_percentage")]
        public double AdequateCompressionRatePercentage { get; set; }

        [JsonProperty("too_fast_compression_rate_percentage")]
        public double TooFastCompressionRatePercentage { get; set; }

        [JsonProperty("too_slow_compression_rate_percentage")]
        public double TooSlowCompressionRatePercentage { get; set; }

        [JsonProperty("average_compression_rate")]
        public double AverageCompressionRate { get; set; }

        /// <summary>
        /// A double, unlike the int ventilations-per-cycle average above, so a fractional average
        /// such as 29.5 is kept.
        /// </summary>
        [JsonProperty("average_compressions_per_cycle_count")]
        public double AverageCompressionPerCycleCount { get; set; }
        
        /// <summary>
        /// NullValueHandling.Ignore has no effect on a non-nullable double, so this value and the
        /// ratio below are always written, as 0 when unset. Only the two nullable counts that
        /// follow can be omitted.
        /// </summary>
        [JsonProperty("adequate_hand_position_percentage", NullValueHandling = NullValueHandling.Ignore)]
        public double CompressionsWithCorrectHandPositionPercentage { get; set; }

        [JsonProperty("compression_decompression_ratio", NullValueHandling = NullValueHandling.Ignore)]
        public double CompressionDecompressionRatio { get; set; }

        [JsonProperty("foreign_objects_removed_count", NullValueHandling = NullValueHandling.Ignore)]
        public int? ForeignObjectsRemovedCount { get; set; }

        [JsonProperty("baby_cries_count", NullValueHandling = NullValueHandling.Ignore)]
        public int? BabyCriesCount { get; set; }
    }
}
