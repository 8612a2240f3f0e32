/*
 * Picks the summary chart kind: CprScore is 0 and CcfScore is 1.
 */
namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    public enum ChartType
    {
        CprScore = 0,
        CcfScore
    }
}
