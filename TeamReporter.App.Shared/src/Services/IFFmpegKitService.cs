namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// Runs ffmpeg on the platform. The command is one string of ffmpeg arguments, split at spaces
    /// with double or single quotes grouping (the quotes are removed).
    /// </summary>
    public interface IFFmpegKitService
    {
        /// <summary>
        /// Runs the command to its end and returns ffmpeg's exit code.
        /// </summary>
        int Execute(string command);

        /// <summary>
        /// Keeps ffmpeg from handling the process's interrupt signals, so the app outlives a run.
        /// </summary>
        void IgnoreSignal();
    }
}
