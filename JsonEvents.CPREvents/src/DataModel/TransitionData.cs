/*
 * Detail of one interaction, nested in UserInteractionData; the type is always written, while the
 * value is omitted when null.
 */
using JsonEvents.CPREvents.Enums;
using Newtonsoft.Json;
using JsonEvents.Utils;

namespace JsonEvents.CPREvents.DataModel {
    public class TransitionData
    {
        [JsonProperty("interaction_type")]
        public string InteractionType { get; set; }

        [JsonProperty("interaction_value", NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }
    }
}
