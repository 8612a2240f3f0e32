/*
 * User-chosen options for a training session, keyed by the same kind of training_session_id as
 * TrainingSessionInfo. The four flags default to false and the two score limits default to 0, and
 * all are always written. An unset field therefore looks the same in the JSON as a deliberate
 * false or 0.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class TrainingSessionSettings {
        [JsonProperty("training_session_id")]
        public string TrainingSessionId { get; set; }

        /// <summary>
        /// The key is written with a capital T, exactly as given here.
        /// </summary>
        [JsonProperty("is_Training_feedback_active")]
        public bool IsTrainingFeedbackActive { get; set; }
        
        [JsonProperty("is_handposition_active")]
        public bool IsHandPositionActive { get; set; }

        /// <summary>
        /// The key keeps the spelling "descompression", matching the property name.
        /// </summary>
        [JsonProperty("is_compression_descompression_ratio_active")]
        public bool IsCompressionDescompressionRatioActive { get; set; }
        
        [JsonProperty("is_ventilation_audio_alerts_active")]
        public bool IsVentilationAudioAlertsActive { get; set; }
        
        [JsonProperty("user_selected_compression_depth_units")]
        public string UserSelectedCompressionDepthUnits { get; set; }

        /// <summary>
        /// The lower and upper limits are independent doubles; nothing here checks that lower is at
        /// most upper.
        /// </summary>
        [JsonProperty("lower_limit_score_level_percentage")]
        public double LowerLimitScoreLevelPercentage { get; set; }
        
        [JsonProperty("upper_limit_score_level_percentage")]
        public double UpperLimitScoreLevelPercentage { get; set; }
    }
}
