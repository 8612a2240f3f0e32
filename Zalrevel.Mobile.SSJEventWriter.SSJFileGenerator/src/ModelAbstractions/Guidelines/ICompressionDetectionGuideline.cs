/*
 * Minimum depth and minimum force for compression detection, each a nullable integer.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionDetectionGuideline
    {
        [JsonProperty("min_depth_for_compression_detection")]
        int? MinDepthForCompressionDetection { get; set; }

        /// <summary>
        /// Only the force threshold omits its key when null; a null depth is still written as null.
        /// </summary>
        [JsonProperty("min_force_for_compression_detection", NullValueHandling = NullValueHandling.Ignore)]
        int? MinimumForceForCompressionDetection { get; set; }
    }
}
