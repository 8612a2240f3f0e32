/*
 * Lifetime counters for a manikin. The compression, ventilation, power-on and power-button counts
 * are plain ints, always written and 0 by default. The other counters are nullable with
 * NullValueHandling.Ignore, so an unset counter is omitted instead of being sent as 0.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel
{
    public class ManikinLifeTimeData
    {
        [JsonProperty("lifetime_compression_count")]
        public int TotalNumberOfCompressions { get; set; }
        
        [JsonProperty("lifetime_ventilation_count")]
        public int TotalNumberOfVentilations { get; set; }
        
        /// <summary>
        /// The JSON key and the property name differ here and on most members below; when renaming
        /// a property, keep its key unchanged.
        /// </summary>
        [JsonProperty("lifetime_battery_change_count", NullValueHandling = NullValueHandling.Ignore)]
        public int? NumberOfBatteryChanges { get; set; }

        [JsonProperty("lifetime_critical_battery_count", NullValueHandling = NullValueHandling.Ignore)]
        public int? LifetimeCriticalBatteryCounter { get; set; }

        /// <summary>
        /// Battery and power runtimes are whole minutes, as their keys state.
        /// </summary>
        [JsonProperty("lifetime_runtime_battery_minutes", NullValueHandling = NullValueHandling.Ignore)]
        public int? RunTimeBatteryMinutes { get; set; }
        
        [JsonProperty("lifetime_runtime_power_minutes", NullValueHandling = NullValueHandling.Ignore)]
        public int? RunTimePowerMinutes { get; set; }
        
        [JsonProperty("lifetime_power_on_count")]
        public int NumberOfPowerOnEvents { get; set; }
        
        [JsonProperty("lifetime_power_button_press_count")]
        public int NumberOfPowerButtonPressEvents { get; set; }

        [JsonProperty("lifetime_skillguide_button_press_count", NullValueHandling = NullValueHandling.Ignore)]
        public int? SkillguideButtonPressCount { get; set; }

        [JsonProperty("lifetime_skillguide_runtime_minutes", NullValueHandling = NullValueHandling.Ignore)]
        public int? SkillguideRunTimeMinutes { get; set; }
    }
}
