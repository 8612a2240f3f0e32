/*
 * Holds ventilation volume statistics: the average volume and its standard deviation, and the
 * adequate, shallow and excessive shares as percentages marked Range(0, 100). It then repeats the
 * same three categories as whole values without a Range mark.
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Statistic
{
    public class VentilationVolumeStatistics : RangeValidator, IVentilationVolumeStatistics
    {
        /// <summary>
        /// The average is an int while its standard deviation is a double, so the mean is kept as a
        /// whole number.
        /// </summary>
        [JsonProperty(nameof(AvgVentilationVolume))]
        public int? AvgVentilationVolume { get; set; }


        [JsonProperty(nameof(StdDevVentilationVolume))]
        public double? StdDevVentilationVolume { get; set; }


        [JsonProperty(nameof(PctVentilationAdequateVolume))]
        [Range(0, 100)]
        public int? PctVentilationAdequateVolume { get; set; }

        [JsonProperty(nameof(PctVentilationShallowVolume))]
        [Range(0, 100)]
        public int? PctVentilationShallowVolume { get; set; }

        [JsonProperty(nameof(PctVentilationExcessiveVolume))]
        [Range(0, 100)]
        public int? PctVentilationExcessiveVolume { get; set; }


        /// <summary>
        /// These three repeat the categories above without Range(0, 100), so a value above 100
        /// passes any annotation-based range check.
        /// </summary>
        [JsonProperty(nameof(VentilationAdequateVolume))]
        public int? VentilationAdequateVolume { get; set; }


        [JsonProperty(nameof(VentilationShallowVolume))]
        public int? VentilationShallowVolume { get; set; }

        [JsonProperty(nameof(VentilationExcessiveVolume))]
        public int? VentilationExcessiveVolume { get; set; }
    }
}
