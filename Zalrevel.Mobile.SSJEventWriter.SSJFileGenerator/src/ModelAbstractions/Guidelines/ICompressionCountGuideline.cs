/*
 * Guideline counts of compressions per cycle for single-rescuer, two-rescuer and compressions-only
 * modes; the last is a minimum rather than a fixed count. Property names end in Cpr, while the
 * JSON keys drop it.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionCountGuideline
    {
        [JsonProperty("number_of_compressions_per_cycle_for_single_rescuer")]
        int? NumberOfCompressionsPerCycleForSingleRescuerCpr { get; set; }

        [JsonProperty("number_of_compressions_per_cycle_for_two_rescuer")]
        int? NumberOfCompressionsPerCycleForTwoRescuerCpr { get; set; }

        [JsonProperty("minimum_number_of_compressions_per_cycle_for_compressions_only")]
        int? MinimumNumberOfCompressionsPerCycleForCompressionsOnly { get; set; }
    }
}
