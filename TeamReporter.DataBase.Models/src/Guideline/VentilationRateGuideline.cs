/*
 * Holds ventilation rate bounds; either limit may be null, and nothing compares them.
 */
namespace TeamReporter.DataBase.Models.Guideline
{
    public class VentilationRateGuideline : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationRateGuideline
    {
        public int? LowerLimit { get; set; }
        
        public int? UpperLimit { get; set; }
    }
}
