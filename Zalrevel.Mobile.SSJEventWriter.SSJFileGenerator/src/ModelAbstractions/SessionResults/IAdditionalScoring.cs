/*
 * Holds score reductions for ventilation timing as nullable ints: inflation time too fast or too
 * slow, and ventilations per minute too slow or too fast.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IAdditionalScoring
    {
        [JsonProperty(PropertyName = "fast_inflation_time_score_reduction")]
        int? InflationTimeFastScoreReduction { get; set; }

        [JsonProperty(PropertyName = "slow_inflation_time_score_reduction")]
        int? InflationTimeSlowScoreReduction { get; set; }

        /// <summary>
        /// Slow comes before fast for the per-minute pair, while inflation time lists fast first.
        /// Keys are matched by name, not by position.
        /// </summary>
        [JsonProperty(PropertyName = "slow_ventilations_per_minute_score_reduction")]
        int? VentsPerMinuteSlowScoreReduction { get; set; }

        [JsonProperty(PropertyName = "fast_ventilations_per_minute_score_reduction")]
        int? VentsPerMinuteFastScoreReduction { get; set; }
    }
}
