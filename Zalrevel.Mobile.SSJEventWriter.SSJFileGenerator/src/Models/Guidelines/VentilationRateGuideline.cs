/*
 * Settable model for the ventilation rate guideline, stored as a nullable integer lower and upper
 * limit pair.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class VentilationRateGuideline : IVentilationRateGuideline
    {
        public int? LowerLimit { get; set; }
        public int? UpperLimit { get; set; }
    }
}
