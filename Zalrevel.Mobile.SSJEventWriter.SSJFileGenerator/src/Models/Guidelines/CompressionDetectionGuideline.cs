/*
 * Holds two nullable thresholds for compression detection, a minimum depth and a minimum force,
 * and only stores them.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class CompressionDetectionGuideline : ICompressionDetectionGuideline
    {
        public int? MinDepthForCompressionDetection { get; set; }
        public int? MinimumForceForCompressionDetection { get; set; }
    }
}
