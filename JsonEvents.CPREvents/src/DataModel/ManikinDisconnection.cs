/*
 * Disconnection payload; the bool defaults to false and is always written.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class ManikinDisconnection {
        [JsonProperty("is_manikin_disconnect_user_initiated")]
        public bool IsDisconnectedFromUser { get; set; }
    }
}
