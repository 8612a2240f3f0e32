/*
 * Holds a guideline's nullable upper and lower compression rate limits. A null value leaves that
 * limit unset.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class CompressionRateGuideline : ICompressionRateGuideline
    {
        public int? UpperLimit { get; set; }
        public int? LowerLimit { get; set; }

    }
}
