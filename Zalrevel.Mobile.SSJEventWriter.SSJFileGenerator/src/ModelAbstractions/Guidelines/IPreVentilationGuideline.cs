/*
 * Holds the pre-ventilation guideline: a usage value given as an integer code, plus a minimum and
 * a maximum count of pre-ventilations.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IPreVentilationGuideline
    {
        [JsonProperty(PropertyName = "pre_ventilation_usage")]
        int? PreVentilationsUsage { get; set; }

        /// <summary>
        /// Both bounds are separate nullable ints with their own keys.
        /// </summary>
        [JsonProperty(PropertyName = "min_number_of_pre_ventilation")]
        int? MinimumNumber { get; set; }

        [JsonProperty(PropertyName = "max_number_of_pre_ventilation")]
        int? MaximumNumber { get; set; }
    }
}
