/*
 * Carries the number of compressions per cycle that a guideline sets for each CPR mode. Each value
 * is nullable, so an unset count stays distinct from zero.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class CompressionCountGuideline : ICompressionCountGuideline
    {
        public int? NumberOfCompressionsPerCycleForSingleRescuerCpr { get; set; }


        public int? NumberOfCompressionsPerCycleForTwoRescuerCpr { get; set; }
        
        
        public int? MinimumNumberOfCompressionsPerCycleForCompressionsOnly { get; set; }

    }
}
