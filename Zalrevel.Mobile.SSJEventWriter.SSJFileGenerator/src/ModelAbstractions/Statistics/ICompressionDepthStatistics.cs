/*
 * Holds the compression depth figures: the mean and standard deviation as doubles, then
 * whole-number percentages for complete release, too-shallow, too-deep and correct depth.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionDepthStatistics
    {
        [JsonProperty(PropertyName = "average_compression_depth")]
        double? AverageCompressionDepth { get; set; }

        [JsonProperty(PropertyName = "compression_depth_std_dev")]
        double? StdDevCompressionDepth { get; set; }


        [JsonProperty(PropertyName = "percentage_of_compressions_with_complete_release")]
        int? PctCompWithCompleteRelease { get; set; }

        /// <summary>
        /// The key reads percentage_of_to_shallow_depth_compressions. Consumers match this exact
        /// string, so keep it as written when editing.
        /// </summary>
        [JsonProperty(PropertyName = "percentage_of_to_shallow_depth_compressions")]
        int? PctTooShallowDepth { get; set; }

        [JsonProperty(PropertyName = "percentage_of_too_deep_compressions")]
        int? PctTooDeepDepth { get; set; }

        [JsonProperty(PropertyName = "percentage_of_compressions_with_correct_depth")]
        int? PctAdequateDepth { get; set; }
    }
}
