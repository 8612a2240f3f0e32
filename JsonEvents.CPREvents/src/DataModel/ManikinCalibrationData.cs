/*
 * Optional calibration readings. Because the ints are nullable and null-ignored, an unset reading
 * is dropped from the JSON, while a reading of 0 is still written.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class ManikinCalibrationData {
        [JsonProperty("lifetime_current_raw_resting_value_2", NullValueHandling = NullValueHandling.Ignore)]
        public int? LifetimeCurrentRawRestingValue2 { get; set; }
        
        [JsonProperty("lifetime_current_raw_resting_value_8", NullValueHandling = NullValueHandling.Ignore)]
        public int? LifetimeCurrentRawRestingValue8 { get; set; }
    }
}
