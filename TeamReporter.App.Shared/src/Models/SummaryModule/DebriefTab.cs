namespace TeamReporter.App.Shared.Models.SummaryModule
{
    /// <summary>
    /// The value is the debrief carousel's index: the summary tab first (a clean screen in the
    /// video review), then assessment, compressions, ventilations and CCF.
    /// </summary>
    public enum DebriefTab
    {
        CleanScreen,
        InitialAssessment,
        Compressions,
        Ventilations,
        CCF,
    }
}
