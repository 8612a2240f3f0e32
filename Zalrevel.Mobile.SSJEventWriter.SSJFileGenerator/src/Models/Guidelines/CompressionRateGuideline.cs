using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    /// <summary>
    /// Limits are inclusive on both ends: with LowerLimit 100 and UpperLimit 120, rates 100 and 120
    /// are adequate, 99 is too slow and 121 too fast.
    /// </summary>
    public class CompressionRateGuideline : ICompressionRateGuideline
    {
        /// <summary>
        /// A compression rate greater than this value will be marked as too fast
        /// </summary>
        public int? UpperLimit { get; set; }

        /// <summary>
        /// A compression rate lower than this value will be marked as too slow
        /// A compression rate higher than or equal to this value and less than or equal to the UpperLimit value will be considered as an adequate rate
        /// </summary>
        public int? LowerLimit { get; set; }
    }
}
