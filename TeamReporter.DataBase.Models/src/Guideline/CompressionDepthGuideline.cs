/*
 * Holds a guideline's lower and upper compression depth limits and two depth-scoring switches.
 * Every value is nullable, so an unset one stays distinct from zero or false.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class CompressionDepthGuideline : ICompressionDepthGuideline
    {
        public int? LowerLimit { get; set; }
        public int? UpperLimit { get; set; }
        public bool? DisableScorePenaltyOnToDeep { get; set; }
        public bool? UseRelativeDepth { get; set; }

    }
}
