/*
 * A JSON model of one session's scores. IsSessionPassed is a plain bool marked DisallowNull, so it
 * is always written, and a JSON null for it fails to deserialise. If the key is missing, it stays
 * false.
 */
using Newtonsoft.Json;

namespace Zalrevel.Events.Models.Common
{
    /// <summary>
    /// Scores of one CPR session in percent; null scores are left out.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CprScore
    {
        [JsonProperty("is_session_passed", Required = Required.DisallowNull)]
        public bool IsSessionPassed { get; set; }

        /// <summary>
        /// The scores are int?, so a score that is not set is left out instead of being written as
        /// 0.
        /// </summary>
        [JsonProperty("compression_score_percentage", Required = Required.Default)]
        public int? CompressionScorePercentage { get; set; }

        [JsonProperty("ventilation_score_percentage", Required = Required.Default)]
        public int? VentilationScorePercentage { get; set; }

        [JsonProperty("flow_fraction_percentage", Required = Required.Default)]
        public int? FlowFractionPercentage { get; set; }

        [JsonProperty("total_score_percentage", Required = Required.Default)]
        public int? TotalScorePercentage { get; set; }

        [JsonProperty("hint_for_improvement", Required = Required.Default)]
        public string HintForImprovement { get; set; }
    }
}
