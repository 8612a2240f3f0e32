/*
 * Session configuration in which the expected duration is omitted when null, while the protocol
 * and scoring mode are always written.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class TrainingSessionConfiguration {
        public TrainingSessionConfiguration()
        {
            // The default means moving_average_scoring_mode is written as "Disabled", not null,
            // when a caller never sets it.
            MovingAverageScoreMode = "Disabled"; 
        }
        [JsonProperty("training_session_expected_duration_ms", NullValueHandling = NullValueHandling.Ignore)]
        public int? TrainingSessionExpectedDurationMs { get; set; }

        [JsonProperty("cpr_protocol")]
        public string TrainingProtocol { get; set; }

        [JsonProperty("moving_average_scoring_mode")]
        public string MovingAverageScoreMode { get; set; }
    }
}
