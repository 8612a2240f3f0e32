/*
 * Keeps minimum accepted flow-time percentages for single-rescuer, two-rescuer and
 * compressions-only CPR. It also keeps four feedback timeouts in seconds, from warning up to high
 * alert, and extends RangeValidator.
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class CompressionInactivityGuideline : RangeValidator, ICompressionInactivityGuideline
    {
        /// <summary>
        /// Range(0,100) bounds each percentage, and a null value passes a DataAnnotations Range
        /// check.
        /// </summary>
        [Range (0,100)]
        public int? MinimumAcceptedFlowTimePercentageForSingleRescuerCpr { get; set; }
        
        [Range (0,100)]
        public int? MinimumAcceptedFlowTimePercentageForTwoRescuerCpr { get; set; }
        
        [Range (0,100)]
        public int? MinimumAcceptedFlowTimePercentageForCompressionsOnly { get; set; }
        
        /// <summary>
        /// None of the four timeouts declares a Range bound.
        /// </summary>
        public int? WarningFeedbackTimeoutInSeconds { get; set; }
        
        public int? MinorAlertFeedbackTimeoutInSeconds { get; set; }
        
        public int? ModerateAlertFeedbackTimeoutInSeconds { get; set; }
        
        public int? HighAlertFeedbackTimeoutInSeconds { get; set; }
    }
}
