/*
 * Holds the pre-ventilation settings as nullable ints, so an unset value stays null rather than
 * becoming zero.
 */
namespace TeamReporter.DataBase.Models.Guideline
{
    public class PreVentilationGuideline : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IPreVentilationGuideline
    {
        public int? PreVentilationsUsage { get; set; }
        
        public int? MinimumNumber { get; set; }
        
        public int? MaximumNumber { get; set; }
    }
}
