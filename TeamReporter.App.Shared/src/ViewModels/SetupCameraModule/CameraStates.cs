/*
 * Enumerates camera states, from Preview (0) through recording outcomes to lost connection and
 * video preparation.
 */
namespace TeamReporter.App.Shared.ViewModels.SetupCameraModule
{
    public enum CameraStates
    {
        Preview = 0,
        TimerView,
        RecordingVideo,
        FinishRecording,
        AbortRecording,
        LostConnection,
        VideoPreparing
    }
}
