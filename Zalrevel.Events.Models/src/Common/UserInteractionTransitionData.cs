/*
 * Describes a user interaction as its kind plus an optional free-text value; the Value property is
 * written under the key "interaction_value".
 */
using Zalrevel.Events.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UserInteractionTransitionData
    {
        [JsonProperty("interaction_type", Required = Required.DisallowNull)]
        public InteractionType InteractionType { get; set; }

        [JsonProperty("interaction_value", Required = Required.Default)]
        public string Value { get; set; }
    }
}
