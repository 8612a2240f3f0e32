/*
 * Payload for logging events; unlike ErrorInfo, fields left unset are written as JSON null instead
 * of being omitted.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel
{
    public class LoggingData
    {
        [JsonProperty("logging_level")]
        public string LoggingLevel { get; set; }
        
        [JsonProperty("log_message")]
        public string LogMessage { get; set; }

        [JsonProperty("backtrace")]
        public string Backtrace { get; set; }
    }
}
