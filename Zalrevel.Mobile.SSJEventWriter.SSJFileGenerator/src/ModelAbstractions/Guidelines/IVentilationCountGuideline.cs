/*
 * Gives the number of ventilations per cycle for single-rescuer, two-rescuer and ventilations-only
 * modes, each as a nullable int.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IVentilationCountGuideline
    {
        [JsonProperty(PropertyName = "number_of_ventilations_per_cycle_for_single_rescuer")]
        int? NumberOfVentilationsPerCycleForSingleRescuerCpr { get; set; }

        /// <summary>
        /// The two-rescuer and ventilations-only counts are omitted from the JSON when null,
        /// whereas a null single-rescuer count follows the serializer's setting.
        /// </summary>
        [JsonProperty(PropertyName = "number_of_ventilations_per_cycle_for_two_rescuer", NullValueHandling = NullValueHandling.Ignore)]
        int? NumberOfVentilationsPerCycleForTwoRescuerCpr { get; set; }

        /// <summary>
        /// The property name says minimum, but it is written under the per-cycle ventilations-only
        /// key.
        /// </summary>
        [JsonProperty(PropertyName = "number_of_ventilations_per_cycle_for_ventilations_only", NullValueHandling = NullValueHandling.Ignore)]
        int? MinimumNumberOfVentilationsForVentilationsOnly { get; set; }
    }
}
