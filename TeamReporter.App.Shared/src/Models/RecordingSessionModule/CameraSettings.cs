namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    public class CameraSettings
    {
        /// <summary>
        /// The file the recording is written to, relative to the local files folder.
        /// </summary>
        public string VideoFileName { get; set; }
    }
}
