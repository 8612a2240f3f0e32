/*
 * Holds ventilation rate statistics: the average rate as a whole number, its standard deviation as
 * a double, and the adequate, too slow and too fast percentages marked Range(0, 100). Unlike the
 * other statistics classes, it implements only its interface and does not derive from
 * RangeValidator.
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Statistic
{
    public class VentilationRateStatistics : IVentilationRateStatistics
    {
        [JsonProperty(nameof(AvgVentilationRate))]
        public int? AvgVentilationRate { get; set; }

        [JsonProperty(nameof(StdDevVentilationRate))]
        public double? StdDevVentilationRate { get; set; }

        [JsonProperty(nameof(PctVentilationAdequateRate))]
        [Range(0, 100)]
        public int? PctVentilationAdequateRate { get; set; }
       
        [JsonProperty(nameof(PctVentilationTooSlow))]
        [Range(0, 100)]
        public int? PctVentilationTooSlow { get; set; }
        
        [JsonProperty(nameof(PctVentilationTooFast))]
        [Range(0, 100)]
        public int? PctVentilationTooFast { get; set; }
    }
}
