/*
 * Holds three nullable compression counts per cycle, for single-rescuer, two-rescuer and
 * compressions-only CPR, and has no behaviour beyond storing them.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class CompressionCountGuideline : ICompressionCountGuideline
    {
        public int? NumberOfCompressionsPerCycleForSingleRescuerCpr { get; set; }
        public int? NumberOfCompressionsPerCycleForTwoRescuerCpr { get; set; }
        public int? MinimumNumberOfCompressionsPerCycleForCompressionsOnly { get; set; }
    }
}
