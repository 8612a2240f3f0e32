// Stand-in of MediaManager's media extractor: media items from files or addresses, and a video
// frame taken with Debian's ffmpeg as PNG bytes (null when the video can't be read or has no frame
// at that time).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using MediaManager.Library;

namespace MediaManager.Media
{
    public class MediaExtractor
    {
        public Task<IMediaItem> CreateMediaItem(string url) => Task.FromResult<IMediaItem>(new MediaItem(url));

        public Task<IMediaItem> CreateMediaItem(FileInfo file)
        {
            if (!file.Exists)
                throw new FileNotFoundException("Media file not found", file.FullName);
            return Task.FromResult<IMediaItem>(new MediaItem(file.FullName));
        }

        public async Task<object> GetVideoFrame(IMediaItem mediaItem, TimeSpan timeFromStart)
        {
            var start = new ProcessStartInfo("ffmpeg") { RedirectStandardOutput = true };
            foreach (var argument in new[] { "-nostdin", "-loglevel", "error", "-ss", timeFromStart.TotalSeconds.ToString(CultureInfo.InvariantCulture),
                "-i", mediaItem.MediaUri, "-frames:v", "1", "-f", "image2pipe", "-vcodec", "png", "-" })
                start.ArgumentList.Add(argument);

            using (var process = Process.Start(start))
            using (var frame = new MemoryStream())
            {
                await process.StandardOutput.BaseStream.CopyToAsync(frame);
                await process.WaitForExitAsync();
                return process.ExitCode == 0 && frame.Length > 0 ? frame.ToArray() : null;
            }
        }
    }
}
