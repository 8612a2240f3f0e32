/*
 * Holds the session score breakdown: a total, then a compression score and a ventilation score,
 * each followed by the reductions listed after it. Every member is a nullable int under an
 * explicit snake_case key. With OptIn, only these tagged members are serialized.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IScore
    {
        [JsonProperty(PropertyName = "total_score")]
        int? TotalScore { get; set; }

        [JsonProperty(PropertyName = "compression_score")]
        int? CompressionScore { get; set; }

        [JsonProperty(PropertyName = "flow_fraction_score_reduction")]
        int? FlowFractionScoreReduction { get; set; }

        /// <summary>
        /// The property name puts Reduction before Score, unlike its neighbours, but its key
        /// follows the same compression_..._score_reduction pattern.
        /// </summary>
        [JsonProperty(PropertyName = "compression_release_score_reduction")]
        int? CompReleaseReductionScore { get; set; }

        [JsonProperty(PropertyName = "compression_depth_score_reduction")]
        int? CompDepthScoreReduction { get; set; }

        /// <summary>
        /// Depth and rate reductions come in pairs, one for each direction out of range.
        /// </summary>
        [JsonProperty(PropertyName = "compression_deep_depth_score_reduction")]
        int? CompDeepDepthScoreReduction { get; set; }

        [JsonProperty(PropertyName = "compression_low_rate_score_reduction")]
        int? CompRateLowScoreReduction { get; set; }

        [JsonProperty(PropertyName = "compression_high_rate_score_reduction")]
        int? CompRateHighScoreReduction { get; set; }

        [JsonProperty(PropertyName = "hand_position_score_reduction")]
        int? CompHandPosScoreReduction { get; set; }

        [JsonProperty(PropertyName = "compression_cycles_score_reduction")]
        int? CompCyclesScoreReduction { get; set; }

        [JsonProperty(PropertyName = "ventilation_score")]
        int? VentilationScore { get; set; }

        /// <summary>
        /// The ventilation reductions follow the ventilation score. The low-rate and cycles keys
        /// start with ventilations_, while the shallow, excessive-volume and high-rate keys start
        /// with ventilation_, so each string must be copied exactly.
        /// </summary>
        [JsonProperty(PropertyName = "ventilation_shallow_score_reduction")]
        int? VentShallowScoreReduction { get; set; }

        [JsonProperty(PropertyName = "ventilation_excessive_volume_score_reduction")]
        int? VentExcessiveScoreReduction { get; set; }

        [JsonProperty(PropertyName = "ventilation_high_rate_score_reduction")]
        int? VentRateHighScoreReduction { get; set; }

        [JsonProperty(PropertyName = "ventilations_low_rate_score_reduction")]
        int? VentRateLowScoreReduction { get; set; }

        [JsonProperty(PropertyName = "ventilations_cycles_score_reduction")]
        int? VentCyclesScoreReduction { get; set; }

        /// <summary>
        /// The pre-ventilation reductions come as a too-few and a too-many pair, like the low-rate
        /// and high-rate pairs above.
        /// </summary>
        [JsonProperty(PropertyName = "too_few_pre_ventilations_score_reduction")]
        int? PreVentsTooFewScoreReduction { get; set; }

        [JsonProperty(PropertyName = "too_many_pre_ventilations_score_reduction")]
        int? PreVentsTooManyScoreReduction { get; set; }
    }
}
