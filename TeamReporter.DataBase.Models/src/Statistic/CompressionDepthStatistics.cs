/*
 * Holds a session's compression depth statistics: the mean depth and its standard deviation, plus
 * the percentage of compressions with complete release and the percentages that are too shallow,
 * too deep or adequate. Every value is nullable, and the four percentages are marked Range(0,
 * 100).
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;

using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Statistic
{
    public class CompressionDepthStatistics : RangeValidator, ICompressionDepthStatistics
    {
        /// <summary>
        /// Each JSON key is set with nameof, so renaming a property also renames its key. Stored
        /// JSON written under the old name would then no longer bind.
        /// </summary>
        [JsonProperty(nameof(AverageCompressionDepth))]
        public double? AverageCompressionDepth { get; set; }


        [JsonProperty(nameof(StdDevCompressionDepth))]
        public double? StdDevCompressionDepth { get; set; }

        /// <summary>
        /// This complete-release share is counted apart from the three depth bands that follow it.
        /// </summary>
        [JsonProperty(nameof(PctCompWithCompleteRelease))]
        [Range(0, 100)]
        public int? PctCompWithCompleteRelease { get; set; }
        [JsonProperty(nameof(PctTooShallowDepth))]
        [Range(0, 100)]
        public int? PctTooShallowDepth { get; set; }
        [JsonProperty(nameof(PctTooDeepDepth))]
        [Range(0, 100)]
        public int? PctTooDeepDepth { get; set; }
        [JsonProperty(nameof(PctAdequateDepth))]
        [Range(0, 100)]
        public int? PctAdequateDepth { get; set; }
    }
}
