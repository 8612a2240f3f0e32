/*
 * Base for the platform storage services. It writes bytes or text to a file only when that path
 * does not exist yet, creating the parent directory first, while derived classes supply video
 * conversion, video length and folder paths. SaveFileAsync asks for storage read permission and
 * then write permission on every platform except Android 13 and later. It stops without writing if
 * either permission is refused.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using TeamReporter.App.Shared.AOP.Attributes;

namespace TeamReporter.App.Shared.Services.DeviceStorageService
{
    public abstract class BaseDeviceStorageService : IDeviceStorageService
    {
        [AsyncErrorHandler]
        public async Task SaveFileAsync(string relativePath, byte[] video)
        {
            // For example, iOS always goes through both permission requests, and so does Android
            // 12, while Android 13.0 skips them.
            if (DeviceInfo.Platform != DevicePlatform.Android || DeviceInfo.Version < new Version("13.0"))
            {
                var permission = await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new Permissions.StorageRead());

                if (permission != PermissionStatus.Granted)
                {
                    return;
                }

                var permissionWrite = await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new Permissions.StorageWrite());

                if (permissionWrite != PermissionStatus.Granted)
                {
                    return;
                }
            }

            // An existing file is left untouched, so a second call with the same path never
            // replaces the earlier content.
            if (!File.Exists(relativePath))
            {
                EnsureFolderExists(relativePath);

                using (var file = File.OpenWrite(relativePath))
                {
                    await file.WriteAsync(video, 0, video.Length);
                }
            }
        }

        public void WriteTextToFile(string filePath, string text)
        {
            // As in SaveFileAsync, an existing file is kept as it is and the text is dropped.
            if (File.Exists(filePath))
            {
                return;
            }

            File.WriteAllText(filePath, text);
        }

        protected void EnsureFolderExists(string relativePath)
        {
            var directoryName = Path.GetDirectoryName(relativePath);
            // A bare file name such as "a.mp4" yields an empty directory name, meaning the current
            // directory, so nothing is created.
            if (string.IsNullOrEmpty(directoryName) || Directory.Exists(directoryName))
            {
                return;
            }

            Directory.CreateDirectory(directoryName);
        }

        public abstract Task<string> ConvertVideo(string path);

        public abstract TimeSpan GetVideoLength(string url);

        public abstract string GetDownloadFolderPath();

        public abstract string GetMoviesFolderPath();

        public abstract string[] GetMoviesFilePathes();

        public abstract string GetLocalFilesFolderPath();

        public abstract long GetFreeSpaceMb();

        public abstract string GetLocalFilePath(string fileName);
    }
}
