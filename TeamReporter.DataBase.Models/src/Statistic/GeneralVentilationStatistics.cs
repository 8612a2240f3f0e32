/*
 * Holds session-wide ventilation counts: total ventilations and cycles, the average, minimum and
 * maximum per cycle, and the average inflation time. All are nullable ints, and although the class
 * derives from RangeValidator, none of its properties carries a Range mark.
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Statistic
{
    public class GeneralVentilationStatistics : RangeValidator, IGeneralVentilationStatistics
    {
        [JsonProperty(nameof(NumberOfVentilations))]
        public int? NumberOfVentilations { get; set; }
        
        [JsonProperty(nameof(TotalNumberOfVentilationCycles))]
        public int? TotalNumberOfVentilationCycles { get; set; }
        
        /// <summary>
        /// Because this is an int, an average such as 2.5 ventilations per cycle cannot be stored
        /// exactly.
        /// </summary>
        [JsonProperty(nameof(AverageNumberOfVentilationsPerCycle))]
        public int? AverageNumberOfVentilationsPerCycle { get; set; }
        
        [JsonProperty(nameof(MinNumberOfVentilationsPerCycle))]
        public int? MinNumberOfVentilationsPerCycle { get; set; }
        
        [JsonProperty(nameof(MaxNumberOfVentilationsPerCycle))]
        public int? MaxNumberOfVentilationsPerCycle { get; set; }
        
        [JsonProperty(nameof(AvgInflationTime))]
        public int? AvgInflationTime { get; set; }
        
    }
}
