using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// Sent when a training session starts.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TrainingSessionStart
    {
        [JsonProperty("context", Required = Required.DisallowNull)]
        public Context Context { get; set; }

        /// <summary>
        /// Manikin may be missing or null here. Context and training session may be absent but may
        /// not be null.
        /// </summary>
        [JsonProperty("manikin", Required = Required.Default)]
        public Manikin Manikin { get; set; }

        [JsonProperty("training_session", Required = Required.DisallowNull)]
        public TrainingSession TrainingSession { get; set; }
    }
}
