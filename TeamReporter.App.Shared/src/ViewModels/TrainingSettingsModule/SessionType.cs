namespace TeamReporter.App.Shared.ViewModels.TrainingSettingsModule
{
    public enum SessionType
    {
        /// <summary>
        /// Stored values rely on these numbers, so new members belong at the end.
        /// </summary>
        Train, //implicit cast 0
        HPCPRAssessment, //implicit cast 1
    }
}
