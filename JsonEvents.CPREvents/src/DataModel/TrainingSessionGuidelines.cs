/*
 * Guideline set for a training session, grouping compression and ventilation targets with two
 * feature flags. The constructor sets base_guideline to "AHA". Both nested guideline objects stay
 * null until assigned and are then written as JSON null.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class TrainingSessionGuidelines {

        public TrainingSessionGuidelines()
        {
            TrainingBaseGuideline = "AHA";
        }

        [JsonProperty("is_training_5_initial_breaths_active")]
        public bool IsTraining5InitialBreathsActive { get; set; }
        
        /// <summary>
        /// The JSON key keeps the spelling "to_deep"; renaming the key would change the wire
        /// format.
        /// </summary>
        [JsonProperty("is_score_reduction_on_to_deep_compression_active")]
        public bool IsScoreReductionOnToDeepCompressionActive { get; set; }

        [JsonProperty("compression_guideline")]
        public TrainingCompressionGuideline TrainingCompressionGuideline { get; set; }
        
        [JsonProperty("ventilation_guideline")]
        public TrainingVentilationGuideline TrainingVentilationGuideline { get; set; }

        [JsonProperty("base_guideline")]
        public string TrainingBaseGuideline { get; set; }
    }
}
