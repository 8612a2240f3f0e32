/*
 * Settable model holding the ventilations per cycle for single-rescuer and two-rescuer CPR, and
 * the minimum count for ventilations only, each a nullable int.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class VentilationCountGuideline : IVentilationCountGuideline
    {
        public int? NumberOfVentilationsPerCycleForSingleRescuerCpr { get; set; }
        public int? NumberOfVentilationsPerCycleForTwoRescuerCpr { get; set; }
        public int? MinimumNumberOfVentilationsForVentilationsOnly { get; set; }
    }
}
