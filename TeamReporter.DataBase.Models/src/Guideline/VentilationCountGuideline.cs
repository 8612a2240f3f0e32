/*
 * Stores ventilation counts per cycle for single- and two-rescuer modes, plus a minimum for
 * ventilations-only; null marks an unset count.
 */
namespace TeamReporter.DataBase.Models.Guideline
{
    public class VentilationCountGuideline : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationCountGuideline
    {
        public int? NumberOfVentilationsPerCycleForSingleRescuerCpr { get; set; }
        
        public int? NumberOfVentilationsPerCycleForTwoRescuerCpr { get; set; }
        
        public int? MinimumNumberOfVentilationsForVentilationsOnly { get; set; }
    }
}
