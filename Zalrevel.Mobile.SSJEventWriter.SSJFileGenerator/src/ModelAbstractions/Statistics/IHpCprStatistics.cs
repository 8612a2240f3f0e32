/*
 * Holds a single nullable int under the high_performance_cpr_ventilations_per_minute key, a
 * per-minute ventilation figure.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IHpCprStatistics
    {
        [JsonProperty(PropertyName = "high_performance_cpr_ventilations_per_minute")]
        int? HpCprVentilationsPerMinute { get; set; }
    }
}
