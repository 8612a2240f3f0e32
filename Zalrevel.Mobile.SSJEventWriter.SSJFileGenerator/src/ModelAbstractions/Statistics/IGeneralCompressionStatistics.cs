/*
 * Holds general compression counts for a session: totals of compressions and cycles, the per-cycle
 * average, minimum and maximum, inactivity periods, error-free compressions, and hands-on time
 * with its percentage. All are nullable ints.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IGeneralCompressionStatistics
    {
        [JsonProperty(PropertyName = "total_number_of_compressions")]
        int? TotalNumberOfCompressions { get; set; }

        [JsonProperty(PropertyName = "total_number_of_compression_cycles")]
        int? TotalNumberOfCompressionCycles { get; set; }

        /// <summary>
        /// Being int?, this field cannot keep the fraction of an average such as 30.5 compressions
        /// per cycle. The rounding is decided by whatever sets the value.
        /// </summary>
        [JsonProperty(PropertyName = "average_number_of_compressions_per_cycle")]
        int? AverageNumberOfCompressionsPerCycle { get; set; }

        [JsonProperty(PropertyName = "minimum_number_of_compressions_per_cycle")]
        int? MinNumberOfCompressionsPerCycle { get; set; }

        [JsonProperty(PropertyName = "max_number_of_compressions_per_cycle")]
        int? MaxNumberOfCompressionsPerCycle { get; set; }

        [JsonProperty(PropertyName = "number_of_compression_inactivity_periods")]
        int? NumberOfCompressionInactivityPeriods { get; set; }

        [JsonProperty(PropertyName = "number_of_compressions_with_no_errors")]
        int? NumberOfCompressionsWithNoErrors { get; set; }

        /// <summary>
        /// These two keys mix camel-case handsOn into otherwise snake_case names.
        /// </summary>
        [JsonProperty(PropertyName = "handsOn_time")]
        int? HandsOnTime { get; set; }

        [JsonProperty(PropertyName = "percentage_handsOn_time")]
        int? PercentHandsOnTime { get; set; }
    }
}
