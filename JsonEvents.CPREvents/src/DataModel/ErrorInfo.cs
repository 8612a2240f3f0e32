/*
 * Payload for error events. Every property uses NullValueHandling.Ignore, so fields left unset are
 * omitted from the JSON instead of being written as null.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class ErrorInfo {
        [JsonProperty("error_code", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorCode { get; set; }
        
        [JsonProperty("error_category", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorCategory { get; set; }
        
        /// <summary>
        /// Serialized under error_message_to_user, not under a key matching the property name.
        /// </summary>
        [JsonProperty("error_message_to_user", NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorMessage { get; set; }

        [JsonProperty("exception_message", NullValueHandling = NullValueHandling.Ignore)]
        public string ExceptionMessage { get; set; }
        
        [JsonProperty("error_stacktrace", NullValueHandling = NullValueHandling.Ignore)]
        public string Stacktrace { get; set; }
    }
}
