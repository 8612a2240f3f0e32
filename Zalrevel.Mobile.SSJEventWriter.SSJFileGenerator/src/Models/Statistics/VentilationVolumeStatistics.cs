/*
 * Holds ventilation volume as an integer average and a double standard deviation, three integer
 * values for adequate, shallow and excessive ventilations, and matching percentages.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics
{
    public class VentilationVolumeStatistics :RangeValidator, IVentilationVolumeStatistics
    {
        public int? AvgVentilationVolume { get; set; }
        public double? StdDevVentilationVolume { get; set; }
        public int? VentilationAdequateVolume { get; set; }
        public int? VentilationShallowVolume { get; set; }
        public int? VentilationExcessiveVolume { get; set; }

        /// <summary>
        /// Only the three percentages carry Range(0,100); the average, the deviation and the three
        /// plain values have no bound.
        /// </summary>
        [Range(0, 100)]
        public int? PctVentilationAdequateVolume { get; set; }

        [Range(0, 100)]
        public int? PctVentilationShallowVolume { get; set; }

        [Range(0, 100)]
        public int? PctVentilationExcessiveVolume { get; set; }
    }
}
