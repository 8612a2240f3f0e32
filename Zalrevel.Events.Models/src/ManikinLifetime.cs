using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// The lifetime counters read from the connected manikin.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ManikinLifetime
    {
        [JsonProperty("context", Required = Required.DisallowNull)]
        public Context Context { get; set; }

        /// <summary>
        /// Manikin may be absent or null and is then left out when written. Context and metrics may
        /// be absent, but not null.
        /// </summary>
        [JsonProperty("manikin", Required = Required.Default)]
        public Manikin Manikin { get; set; }

        [JsonProperty("manikin_lifetime_metrics", Required = Required.DisallowNull)]
        public ManikinLifetimeMetrics ManikinLifetimeMetrics { get; set; }
    }
}
