/*
 * Settable model for the ventilation volume guideline, giving the maximum and minimum volumes in
 * millilitres as nullable integers.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class VentilationVolumeGuideline : IVentilationVolumeGuideline
    {
        public int? MaxVentilationVolumeInMl { get; set; }
        public int? MinVentilationVolumeInMl { get; set; }
    }
}
