/*
 * Accepted compression rate band as nullable integer upper and lower limits, each written as null
 * when unset.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionRateGuideline
    {
        [JsonProperty("compression_rate_upper_limit")]
        int? UpperLimit { get; set; }

        [JsonProperty("compression_rate_lower_limit")]
        int? LowerLimit { get; set; }
    }
}
