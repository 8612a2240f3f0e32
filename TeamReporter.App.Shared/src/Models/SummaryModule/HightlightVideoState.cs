/*
 * States of the highlight video; None is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public enum HightlightVideoState
    {
        None,
        Proccessing,
        Ready,
        Failed,
    }
}
