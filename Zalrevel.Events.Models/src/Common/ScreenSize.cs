/*
 * A screen's width and height. Both are non-nullable ints, so both are always written and default
 * to 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ScreenSize
    {
        [JsonProperty("width", Required = Required.DisallowNull)]
        public int Width { get; set; }

        [JsonProperty("height", Required = Required.DisallowNull)]
        public int Height { get; set; }
    }
}
