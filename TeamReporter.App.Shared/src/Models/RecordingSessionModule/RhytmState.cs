namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    /// <summary>
    /// State of a rhythm button: not chosen, queued for the next shock, or the current rhythm.
    /// </summary>
    public enum RhytmState
    {
        Default,
        Awaiting,
        Selected,
    }
}
