/*
 * Carries nullable lower and upper depth limits and two nullable flags,
 * DisableScorePenaltyOnToDeep and UseRelativeDepth, with no logic of its own.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class CompressionDepthGuideline : ICompressionDepthGuideline
    {
        public int? LowerLimit { get; set; }

        public int? UpperLimit { get; set; }

        public bool? DisableScorePenaltyOnToDeep { get; set; }

        public bool? UseRelativeDepth { get; set; }
    }
}
