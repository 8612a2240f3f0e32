/*
 * Holds the release depth and release force that a guideline accepts. Each is nullable, so either
 * can be left unset.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class CompressionReleaseGuideline : ICompressionReleaseGuideline
    {
        public int? AcceptableReleaseDepth { get; set; }
        public int? AcceptableReleaseForce { get; set; }


    }
}
