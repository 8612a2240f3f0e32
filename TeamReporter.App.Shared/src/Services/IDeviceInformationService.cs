namespace TeamReporter.App.Shared.Services
{
    public interface IDeviceInformationService
    {
        /// <summary>
        /// An id of this device that stays the same between runs of the app.
        /// </summary>
        string GetDeviceId();
    }
}
