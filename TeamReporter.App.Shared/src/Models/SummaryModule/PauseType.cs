/*
 * Kinds of pause; Preshock is value 0 and Other is value 3.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public enum PauseType
    {
        Preshock,
        Postshock,
        Ventilations,
        Other,
    }
}
