/*
 * States of a recording session; None is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    public enum SessionState
    {
        None,
        Started,
        Paused,
        Aborted,
    }
}
