/*
 * Gives the allowed ventilation volume as a maximum and a minimum integer, under keys prefixed
 * max_ and min_ and declared with the maximum first.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IVentilationVolumeGuideline
    {
        [JsonProperty(PropertyName = "max_ventilation_volume")]
        int? MaxVentilationVolumeInMl { get; set; }

        [JsonProperty(PropertyName = "min_ventilation_volume")]
        int? MinVentilationVolumeInMl { get; set; }
    }
}
