/*
 * One JSON runtime entry: a Setting value with its Count and Mins, bound by Newtonsoft.Json
 * through the attribute keys.
 */
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuRuntimeStatistics
    {
        [JsonProperty(PropertyName = "Setting")]
        public int Setting { get; set; }

        [JsonProperty(PropertyName = "Count")]
        public int Count { get; set; }

        [JsonProperty(PropertyName = "Mins")]
        public int Minutes { get; set; }
    }
}
