namespace TeamReporter.App.Shared.Models.SessionFeedModule
{
    /// <summary>
    /// Upload steps in the order they complete.
    /// </summary>
    public enum UploadingSessionStatus
    {
        Started,
        VideoUploaded,
        SessionImported,
        ApplicationDataUploaded,
        Uploaded,
    }
}
