/*
 * Holds general ventilation counts: total ventilations and cycles, the per-cycle average, minimum
 * and maximum, and the average inflation time. All are nullable ints, so the averages can hold
 * only whole numbers.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    public interface IGeneralVentilationStatistics
    {
        /// <summary>
        /// The key total_number_of_ventilations backs NumberOfVentilations, which lacks the Total
        /// prefix that the cycles property has.
        /// </summary>
        [JsonProperty(PropertyName = "total_number_of_ventilations")]
        int? NumberOfVentilations { get; set; }

        [JsonProperty(PropertyName = "total_number_of_ventilation_cycles")]
        int? TotalNumberOfVentilationCycles { get; set; }

        [JsonProperty(PropertyName = "average_number_of_ventilations_per_cycle")]
        int? AverageNumberOfVentilationsPerCycle { get; set; }

        [JsonProperty(PropertyName = "min_number_of_ventilations_per_cycle")]
        int? MinNumberOfVentilationsPerCycle { get; set; }

        [JsonProperty(PropertyName = "max_number_of_ventilations_per_cycle")]
        int? MaxNumberOfVentilationsPerCycle { get; set; }

        [JsonProperty(PropertyName = "ventilations_average_inflation_time")]
        int? AvgInflationTime { get; set; }
    }
}
