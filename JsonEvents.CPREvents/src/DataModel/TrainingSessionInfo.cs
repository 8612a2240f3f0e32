/*
 * Identifies a training session together with its measured duration.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class TrainingSessionInfo {
        
        [JsonProperty("training_session_id")]
        public string TrainingSessionId { get; set; }

        /// <summary>
        /// Serialized under training_session_measured_duration_ms and omitted when null.
        /// </summary>
        [JsonProperty("training_session_measured_duration_ms", NullValueHandling = NullValueHandling.Ignore)]
        public int? MeasuredTrainingSessionDurationSeconds { get; set; }
    }
}
