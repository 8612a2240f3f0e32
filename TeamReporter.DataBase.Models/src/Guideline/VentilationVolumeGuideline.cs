/*
 * Holds ventilation volume bounds in millilitres as nullable ints; Max is declared before Min.
 */
namespace TeamReporter.DataBase.Models.Guideline
{
    public class VentilationVolumeGuideline : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationVolumeGuideline
    {
        public int? MaxVentilationVolumeInMl { get; set; }
        
        public int? MinVentilationVolumeInMl { get; set; }
    }
}
