using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// Sent when the manikin connection ends; tells whether the user ended it.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ManikinDisconnect
    {
        [JsonProperty("context", Required = Required.DisallowNull)]
        public Context Context { get; set; }

        [JsonProperty("is_disconnected_from_user", Required = Required.DisallowNull)]
        public bool IsDisconnectedFromUser { get; set; }
    }
}
