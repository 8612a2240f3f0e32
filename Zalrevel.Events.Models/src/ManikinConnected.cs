using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// Sent when a manikin connection is made.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ManikinConnected
    {
        /// <summary>
        /// DisallowNull lets the property be absent when read but rejects an explicit JSON null.
        /// </summary>
        [JsonProperty("context", Required = Required.DisallowNull)]
        public Context Context { get; set; }

        [JsonProperty("manikin", Required = Required.DisallowNull)]
        public Manikin Manikin { get; set; }
    }
}
