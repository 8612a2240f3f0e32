using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    /// <summary>
    /// Total score, flow fraction, hint and shock totals for a session, with a pass check computed
    /// on read.
    /// </summary>
    public class SummaryStatisticTotalScoreModel
    {
        #region Public Properties

        public int CprScore { get; set; }

        public int FlowFraction { get; set; }

        public string HintImage { get; set; }

        public string HintMessage { get; set; }

        /// <summary>
        /// Passes only when both thresholds are met; a FlowFraction equal to CcfScorePassValue
        /// passes.
        /// </summary>
        public bool IsPassed => CprScore >= CprConstants.CprScorePassValue &&
                                !(FlowFraction < CprConstants.CcfScorePassValue);

        /// <summary>
        /// Reads the static SessionRecordingManager.Selected on every get, so it follows the
        /// current selection rather than a stored value.
        /// </summary>
        public SessionType SessionType => SessionRecordingManager.Selected.SessionType;

        /// <summary>
        /// Shock totals can be set only from within this assembly.
        /// </summary>
        public int TotalShocks { get; internal set; }

        public long PreShockSum { get; internal set; }

        public long PostShockSum { get; internal set; }

        public bool IsDetailsPage { get; set; }

        public string SessionId { get; set; }

        #endregion
    }
}
