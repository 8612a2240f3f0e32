/*
 * Two kinds of shock link; AED is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    public enum ShockLinkType
    {
        AED,
        ShockBtnTrigger,
    }
}
