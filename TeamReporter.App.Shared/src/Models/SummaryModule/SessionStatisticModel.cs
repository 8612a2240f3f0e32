/*
 * Gathers the six summary sections of one session: total score, assessment, compression,
 * ventilation, session score and QCPR. Each property starts with its own new instance, so a fresh
 * model has no null section until a setter assigns null.
 */
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SessionStatisticModel
    {
        public SummaryStatisticTotalScoreModel SummaryStatisticTotalScore { get; set; } = new SummaryStatisticTotalScoreModel();

        public SummaryStatisticAssessmentModel SummaryStatisticAssessment { get; set; } = new SummaryStatisticAssessmentModel();

        public SummaryStatisticCompressionModel SummaryStatisticCompression { get; set; } = new SummaryStatisticCompressionModel();

        public SummaryStatisticVentilationModel SummaryStatisticVentilation { get; set; } = new SummaryStatisticVentilationModel();

        public SummaryStatisticSessionScoreModel SummaryStatisticSessionScore { get; set; } = new SummaryStatisticSessionScoreModel();

        public SummaryStatisticQCPRModel SummaryQCPRStatistic { get; set; } = new SummaryStatisticQCPRModel();
    }
}
