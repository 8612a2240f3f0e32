/*
 * Holds the lifetime run-time figures as nullable ints: minutes on battery, minutes on adapter,
 * and a count of power-on events. This object is nested under run_time_statistics in the lifetime
 * data.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IRunTimeStatistics
    {
        [JsonProperty(PropertyName = "runtime_battery_minutes")]
        int? RuntimeBatteriesMinutes { get; set; }

        [JsonProperty(PropertyName = "runtime_adapter_minutes")]
        int? RuntimeAdapterMinutes { get; set; }

        [JsonProperty(PropertyName = "number_of_power_on_events")]
        int? PowerOnCounter { get; set; }
    }
}
