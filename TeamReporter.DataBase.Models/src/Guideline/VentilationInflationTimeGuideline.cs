/*
 * Holds inflation-time bounds as nullable ints; this class never checks LowerLimit against
 * UpperLimit.
 */
namespace TeamReporter.DataBase.Models.Guideline
{
    public class VentilationInflationTimeGuideline : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationInflationTimeGuideline
    {
        public int? LowerLimit { get; set; }
        
        public int? UpperLimit { get; set; }
    }
}
