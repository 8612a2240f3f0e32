/*
 * A latitude and longitude pair. Both are non-nullable floats, so they are always written and
 * default to 0 when missing from the input.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class GeographicLocation
    {
        [JsonProperty("latitude", Required = Required.DisallowNull)]
        public float Latitude { get; set; }

        [JsonProperty("longitude", Required = Required.DisallowNull)]
        public float Longitude { get; set; }
    }
}
