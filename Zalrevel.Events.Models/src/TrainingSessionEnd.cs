using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// Sent when a training session ends, with its score and statistics.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TrainingSessionEnd
    {
        [JsonProperty("context", Required = Required.DisallowNull)]
        public Context Context { get; set; }

        /// <summary>
        /// Only context and training session reject null. Manikin, score and statistics may all be
        /// missing, so an end event can carry just the first two.
        /// </summary>
        [JsonProperty("manikin", Required = Required.Default)]
        public Manikin Manikin { get; set; }

        [JsonProperty("training_session", Required = Required.DisallowNull)]
        public TrainingSession TrainingSession { get; set; }

        [JsonProperty("cpr_score", Required = Required.Default)]
        public CprScore CprScore { get; set; }

        [JsonProperty("cpr_training_statistics", Required = Required.Default)]
        public CprTrainingStatistics CprTrainingStatistics { get; set; }
    }
}
