/*
 * Kinds of tip messages; Info is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public enum TipMessageType
    {
        Info,
        Good,
        Bad,
        Results,
    }
}
