/*
 * Maps the app's storage calls onto this machine's file system, with ffmpeg and ffprobe in place
 * of the phone's media tools. Conversion goes through the injected IFFmpegKitService and video
 * length through a direct ffprobe run. Local paths are built by joining a name onto
 * FileSystem.AppDataDirectory.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Services.DeviceStorageService;
using Xamarin.Essentials;

namespace TeamReporter.App.Linux.Services
{
    /// <summary>
    /// The app's files on this machine: files/ in the data folder (TEAMREPORTER_DATA_DIR) holds the
    /// local files, Download/ and Movies/ beside it stand for the phone's shared folders.
    /// </summary>
    public class DeviceStorageService : BaseDeviceStorageService
    {
        private readonly IFFmpegKitService ffmpeg;

        public DeviceStorageService(IFFmpegKitService ffmpeg)
        {
            this.ffmpeg = ffmpeg;
        }

        /// <summary>
        /// Converts on a worker thread and returns the input path with its extension changed, e.g.
        /// "clips/a.mov" gives "clips/a.mp4". Both files are resolved under the local files folder.
        /// </summary>
        public override Task<string> ConvertVideo(string path)
        {
            return Task.Run(() =>
            {
                var result = Path.ChangeExtension(path, ".mp4");

                // The path keeps the form it came in, so callers resolve it as before.
                ffmpeg.Execute($"-y -i \"{GetLocalFilePath(path)}\" -c:v libx264 -pix_fmt yuv420p -c:a aac \"{GetLocalFilePath(result)}\"");

                return result;
            });
        }

        public override TimeSpan GetVideoLength(string url)
        {
            var startInfo = new ProcessStartInfo("ffprobe")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            foreach (var argument in new[] { "-v", "error", "-show_entries", "format=duration", "-of", "default=noprint_wrappers=1:nokey=1", url })
            {
                startInfo.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(startInfo))
            {
                var output = process.StandardOutput.ReadToEnd();
                // ffprobe's error text is read out and dropped, not shown.
                process.StandardError.ReadToEnd();
                process.WaitForExit();

                // Invariant culture parses the dot decimal whatever the machine's locale, e.g.
                // "12.5" gives 12.5 seconds. Output that is not a number, such as empty text,
                // gives TimeSpan.Zero.
                return double.TryParse(output.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)
                    ? TimeSpan.FromSeconds(seconds)
                    : TimeSpan.Zero;
            }
        }

        public override string GetDownloadFolderPath() => SharedFolder("Download");

        public override string GetMoviesFolderPath() => SharedFolder("Movies");

        public override string[] GetMoviesFilePathes() => Directory.GetFiles(GetMoviesFolderPath());

        public override string GetLocalFilesFolderPath() => FileSystem.AppDataDirectory;

        /// <summary>
        /// Integer division by 1,048,576 rounds down: 5,000,000,000 free bytes report 4768 MB.
        /// </summary>
        public override long GetFreeSpaceMb() => new DriveInfo(GetLocalFilesFolderPath()).AvailableFreeSpace / (1024 * 1024);

        /// <summary>
        /// Path.Combine returns fileName alone when it is already absolute, so callers may pass
        /// either a bare name or a full path.
        /// </summary>
        public override string GetLocalFilePath(string fileName) => Path.Combine(GetLocalFilesFolderPath(), fileName);

        private static string SharedFolder(string name)
        {
            // The folder sits beside the data folder, e.g. /data/files gives /data/Download.
            // CreateDirectory leaves an existing folder as it is, so the folder exists on each
            // return.
            var path = Path.Combine(Path.GetDirectoryName(FileSystem.AppDataDirectory), name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
