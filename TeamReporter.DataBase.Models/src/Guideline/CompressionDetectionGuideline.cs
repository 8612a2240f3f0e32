/*
 * Holds the minimum depth and the minimum force that a guideline requires before a compression
 * counts as detected. Both are nullable.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class CompressionDetectionGuideline : ICompressionDetectionGuideline
    {
        public int? MinDepthForCompressionDetection { get; set; }
        public int? MinimumForceForCompressionDetection { get; set; }

    }
}
