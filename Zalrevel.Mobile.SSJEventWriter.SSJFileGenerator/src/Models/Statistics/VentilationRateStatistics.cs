/*
 * Holds ventilation rate as an integer average and a double standard deviation, plus adequate, too
 * slow and too fast percentages bounded 0 to 100.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics
{
    public class VentilationRateStatistics:RangeValidator, IVentilationRateStatistics
    {
        public int? AvgVentilationRate { get; set; }
        public double? StdDevVentilationRate { get; set; }

        /// <summary>
        /// No attribute requires the three percentages to add up to 100.
        /// </summary>
        [Range(0, 100)]
        public int? PctVentilationAdequateRate { get; set; }

        [Range(0, 100)]
        public int? PctVentilationTooSlow { get; set; }

        [Range(0, 100)]
        public int? PctVentilationTooFast { get; set; }
    }
}
