/*
 * Connection payload; ManikinConnectId is always written, null included, while TimeToConnectInMs
 * is omitted when unset.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class ManikinConnection
    {
        [JsonProperty("manikin_connect_id")]
        public string ManikinConnectId { get; set; }
        
        [JsonProperty("time_to_connect_ms", NullValueHandling = NullValueHandling.Ignore)]
        public long? TimeToConnectInMs { get; set; }
    }
}
