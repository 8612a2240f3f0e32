/*
 * Accepted compression depth band given as nullable integer lower and upper limits, plus two flags
 * for the depth penalty and relative depth.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionDepthGuideline
    {
        [JsonProperty("compression_depth_lower_limit")]
        int? LowerLimit { get; set; }

        [JsonProperty("compression_depth_upper_limit")]
        int? UpperLimit { get; set; }

        /// <summary>
        /// The key keeps the exact spelling is_to_deep_score_penalty_disable, and any file using it
        /// must match that text.
        /// </summary>
        [JsonProperty("is_to_deep_score_penalty_disable")]
        bool? DisableScorePenaltyOnToDeep { get; set; }

        [JsonProperty("use_relative_depth")]
        bool? UseRelativeDepth { get; set; }
    }
}
