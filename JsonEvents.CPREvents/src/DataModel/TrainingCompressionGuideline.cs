/*
 * Compression targets nested under compression_guideline in TrainingSessionGuidelines. Depth
 * bounds are in millimetres and rate bounds are in compressions per minute, all as ints that are
 * written as 0 when unset.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    
    public class TrainingCompressionGuideline {
        [JsonProperty("max_depth_mm")]
        public int CompressionGuidelineMaxDepthMm { get; set; }

        [JsonProperty("min_depth_mm")]
        public int CompressionGuidelineMinDepthMm { get; set; }

        [JsonProperty("max_rate_comp_per_minute")]
        public int CompressionGuidelineMaxRateCompPerMinute { get; set; }

        [JsonProperty("min_rate_comp_per_minute")]
        public int CompressionGuidelineMinRateCompPerMinute { get; set; }
    }
}
