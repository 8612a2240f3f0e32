using System.Threading.Tasks;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// The platform's file storage; BaseDeviceStorageService holds the shared part.
    /// </summary>
    public interface IDeviceStorageService
    {
        Task SaveFileAsync(string relativePath, byte[] video);

        void WriteTextToFile(string filePath, string text);

        /// <summary>
        /// Converts a recorded video to mp4 and returns the new file's path.
        /// </summary>
        Task<string> ConvertVideo(string path);

        string GetLocalFilesFolderPath();

        long GetFreeSpaceMb();

        string GetLocalFilePath(string fileName);
    }
}
