/*
 * Holds a session's compression rate statistics: the mean rate and its standard deviation, plus
 * the percentages of compressions at an adequate, too slow or too fast rate. All values are
 * nullable, and the three percentages are marked Range(0, 100).
 */
using System;
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Statistic
{
    public class CompressionRateStatistics : RangeValidator, ICompressionRateStatistics
    {
        /// <summary>
        /// The key comes from nameof, so renaming this property changes its JSON key as well.
        /// </summary>
        [JsonProperty(nameof(AverageCompressionRate))]
        public double? AverageCompressionRate { get; set; }

        [JsonProperty(nameof(StdDevCompressionRate))]
        public double? StdDevCompressionRate { get; set; }

        [JsonProperty(nameof(PctAdequateRate))]
        [Range(0, 100)]
        public int? PctAdequateRate { get; set; }
        [JsonProperty(nameof(PctCompressionsTooSlow))]
        [Range(0, 100)]
        public int? PctCompressionsTooSlow { get; set; }
        [JsonProperty(nameof(PctCompressionsTooFast))]
        [Range(0, 100)]
        public int? PctCompressionsTooFast { get; set; }
    }
}
