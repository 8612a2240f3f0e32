/*
 * Holds the lifetime counters of compressions and ventilations as nullable ints, nested under
 * cpr_statistics in the lifetime data object.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICprStatistics
    {
        [JsonProperty(PropertyName = "number_of_compressions")]
        int? CompressionsCounter { get; set; }

        [JsonProperty(PropertyName = "number_of_ventilations")]
        int? VentilationsCounter { get; set; }
    }
}
