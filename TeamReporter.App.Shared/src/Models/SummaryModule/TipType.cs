/*
 * Kinds of tips; Start is value 0 and End is value 3.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public enum TipType
    {
        Start,
        Improvement,
        Highlight,
        End,
    }
}
