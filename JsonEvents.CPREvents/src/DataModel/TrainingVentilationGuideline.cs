/*
 * Ventilation targets nested under ventilation_guideline. Volume bounds are in millilitres and
 * rate bounds are in ventilations per minute, all as ints that are written as 0 when unset.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class TrainingVentilationGuideline
    {
        [JsonProperty("max_volume_ml")]
        public int VentilationGuidelineMaxVolumeMl { get; set; }

        [JsonProperty("min_volume_ml")]
        public int VentilationGuidelineMinVolumeMl { get; set; }

        [JsonProperty("max_rate_vent_per_minute")]
        public int VentilationGuidelineMaxRateVentPerMinute { get; set; }

        [JsonProperty("min_rate_vent_per_minute")]
        public int VentilationGuidelineMinRateVentPerMinute { get; set; }
    } 
}
