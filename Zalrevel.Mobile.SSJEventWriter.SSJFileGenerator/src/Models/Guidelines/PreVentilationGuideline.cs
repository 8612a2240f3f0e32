/*
 * Settable model for the pre-ventilation guideline: a usage value held as an integer, plus minimum
 * and maximum counts, all nullable.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class PreVentilationGuideline : IPreVentilationGuideline
    {
        public int? PreVentilationsUsage { get; set; }
        public int? MinimumNumber { get; set; }
        public int? MaximumNumber { get; set; }
    }
}
