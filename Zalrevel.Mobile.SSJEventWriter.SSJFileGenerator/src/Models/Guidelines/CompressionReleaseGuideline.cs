/*
 * Holds two nullable release thresholds, an acceptable depth and an acceptable force, with no
 * behaviour of its own.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class CompressionReleaseGuideline : ICompressionReleaseGuideline
    {
        public int? AcceptableReleaseDepth { get; set; }
        public int? AcceptableReleaseForce { get; set; }
    }
}
