/*
 * Holds cumulative counters and timings read from a manikin. Nullable fields are left out of the
 * JSON while they are null, so an unsupported counter can be told apart from a zero. The two
 * non-nullable fields, TrainingSessionTimeS and UptimeS, are always written and default to 0.
 * Fields ending in S count seconds; an int holds up to about 68 years of seconds.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ManikinLifetimeMetrics
    {
        [JsonProperty("compression_counter", Required = Required.Default)]
        public int? CompressionCounter { get; set; }

        [JsonProperty("ventilation_counter", Required = Required.Default)]
        public int? VentilationCounter { get; set; }

        [JsonProperty("training_session_compression_counter", Required = Required.Default)]
        public int? TrainingSessionCompressionCounter { get; set; }
        
        [JsonProperty("training_session_ventilation_counter", Required = Required.Default)]
        public int? TrainingSessionVentilationCounter { get; set; }
        
        /// <summary>
        /// This field is non-nullable even though the other training-session counters are nullable,
        /// so it is written as 0 whenever it is not set.
        /// </summary>
        [JsonProperty("training_session_time_s", Required = Required.DisallowNull)]
        public int TrainingSessionTimeS { get; set; }
        
        [JsonProperty("uptime_s", Required = Required.DisallowNull)]
        public int UptimeS { get; set; }

        [JsonProperty("foreign_objects_removed_counter", Required = Required.Default)]
        public int? ForeignObjectsRemovedCounter { get; set; }
        
        [JsonProperty("baby_cries_counter", Required = Required.Default)]
        public int? BabyCriesCounter { get; set; }

        [JsonProperty("power_button_press_counter", Required = Required.Default)]
        public int? PowerButtonPressCounter { get; set; }

        [JsonProperty("power_on_counter", Required = Required.Default)]
        public int? PowerOnCounter { get; set; }

        [JsonProperty("skillguide_button_press_counter", Required = Required.Default)]
        public int? SkillguideButtonPressCounter { get; set; }

        [JsonProperty("skillguide_runtime_s", Required = Required.Default)]
        public int? SkillguideRuntimeS { get; set; }

        [JsonProperty("battery_change_counter", Required = Required.Default)]
        public int? BatteryChangeCounter { get; set; }
    }
}
