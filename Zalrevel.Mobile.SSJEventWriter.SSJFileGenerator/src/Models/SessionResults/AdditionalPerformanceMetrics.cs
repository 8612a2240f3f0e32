/*
 * Pairs two measured times in seconds, to initial assessment and to first shock, each with its own
 * threshold in seconds; Statistics maps into this type.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;


namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults
{
    public class AdditionalPerformanceMetrics : IAdditionalPerformanceMetrics
    {
        
        public int? TimeToInitialAssessmentInSeconds { get; set; }
        
        public int? TimeToInitialAssessmentThresholdInSeconds { get; set; }
        
        public int? TimeToFirstShockInSeconds { get; set; }
        
        public int? TimeFirstShockThresholdInSeconds { get; set; }
       
    }
}
