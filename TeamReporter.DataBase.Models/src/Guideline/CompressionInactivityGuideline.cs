/*
 * Holds a guideline's inactivity settings: the lowest accepted flow-time percentage for each CPR
 * mode, and four feedback timeouts that rise from warning to high alert.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;

namespace TeamReporter.DataBase.Models.Guideline
{
    public class CompressionInactivityGuideline : ICompressionInactivityGuideline
    {
        public int? MinimumAcceptedFlowTimePercentageForSingleRescuerCpr { get; set; }
        public int? MinimumAcceptedFlowTimePercentageForTwoRescuerCpr { get; set; }
        public int? MinimumAcceptedFlowTimePercentageForCompressionsOnly { get; set; }
        /// <summary>
        /// These timeouts are whole seconds, while episode lengths elsewhere in these models are in
        /// milliseconds.
        /// </summary>
        public int? WarningFeedbackTimeoutInSeconds { get; set; }
        public int? MinorAlertFeedbackTimeoutInSeconds { get; set; }
        public int? ModerateAlertFeedbackTimeoutInSeconds { get; set; }
        public int? HighAlertFeedbackTimeoutInSeconds { get; set; }
    }
}
