/*
 * Gives the lower and upper inflation time limits as integers. Both are left out of the JSON when
 * null, so a reader may find either key absent.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IVentilationInflationTimeGuideline
    {
        [JsonProperty(PropertyName = "inflation_time_lower_limit", NullValueHandling = NullValueHandling.Ignore)]
        int? LowerLimit { get; set; }

        [JsonProperty(PropertyName = "inflation_time_upper_limit", NullValueHandling = NullValueHandling.Ignore)]
        int? UpperLimit { get; set; }
    }
}
