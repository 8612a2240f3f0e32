/*
 * Ventilation event carrying inflation time, rate and volume. PeakVolume is written under the
 * plain key volume, and rate shares its key with compression events.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IVentilationEvent : IBaseEvent
    {
        [JsonProperty("inflation_time")]
        double? InflationTime { get; set; }

        [JsonProperty("rate")]
        double? VentilationRate { get; set; }

        [JsonProperty("volume")]
        double? PeakVolume { get; set; }
    }
}
