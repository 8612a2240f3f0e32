/*
 * Holds the lifetime counters for battery changes and for critical battery level events, written
 * under the disposable_battery_statistics key of the lifetime data.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IDisposableBatteryStatistics
    {
        [JsonProperty(PropertyName = "number_of_battery_changes")]
        int? BatteryChangeCounter { get; set; }

        [JsonProperty(PropertyName = "number_of_critical_battery_level_events")]
        int? CriticalBatteryLevelCounter { get; set; }
    }
}
