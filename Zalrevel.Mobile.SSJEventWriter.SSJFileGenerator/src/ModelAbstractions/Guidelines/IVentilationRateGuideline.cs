/*
 * Gives the lower and upper ventilation rate limits. Unlike the inflation time limits, neither
 * sets NullValueHandling, so nulls follow the serializer's setting.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IVentilationRateGuideline
    {
        [JsonProperty(PropertyName = "ventilation_rate_lower_limit")]
        int? LowerLimit { get; set; }

        [JsonProperty(PropertyName = "ventilation_rate_upper_limit")]
        int? UpperLimit { get; set; }
    }
}
