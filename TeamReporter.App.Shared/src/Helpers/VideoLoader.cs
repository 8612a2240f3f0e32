/*
 * Downloads media from a URL given at construction, either as one file or as every segment listed
 * in an M3U8 playlist. The constructor keeps basePath, the URL before its last slash, which
 * prefixes each playlist entry. It sets Name from the playlist's folder, or from the file name
 * without its query and extension. Playlist entries are downloaded one at a time after a check
 * that each resolves inside the target folder, and the local paths are returned in playlist order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.Helpers
{
    public class VideoLoader
    {
        private string basePath;
        private string mediaUrl;
        public string Name { get; set; }
        
        public VideoLoader(string url)
        {
            if (url == null)
                throw new Exception("can not load null");

            mediaUrl = url;

            // A URL with no slash makes LastIndexOf return -1, and Substring then throws
            // ArgumentOutOfRangeException.
            basePath = url.Substring(
                0,
                url.LastIndexOf("/")
            );

            if (url.EndsWith("m3u8"))
            {
                // A URL ending in /v/abc/index.m3u8 gives Name "abc"; one ending in
                // /v/clip.mp4?sig=1 takes the else branch and gives "clip".
                var start = basePath.LastIndexOf("/") + 1;

                Name =
                    basePath.Substring(start, basePath.Length - start);
            }
            else
            {
                int end = url.IndexOf("?");

                Name = end < 0 ? url : url.Substring(0, end);

                var start = Name.LastIndexOf("/") + 1;

                Name = Name.Substring(start, Name.Length - start);
                
                end = Name.LastIndexOf(".");
                
                if (end >= 0)
                    Name = Name.Substring(0, end);
            }
        }

        [ExceptionHandler]
        public async Task<IEnumerable<string>> LoadFilesFromPlaylistTo(string path)
        {
            var wc = new WebClient();
            var files = new List<string>();
            
            var m3u8 =
                await App.Container.Resolve<IRestClient>()
                    .GetAsync<string>(mediaUrl);

            var files2load = new M3u8Parser(m3u8).Parse();

            foreach (var file in files2load)
            {
                var localFile = Path.Combine(path, file);

                // Rejects entries such as "../x.ts", or an absolute path elsewhere, which
                // Path.Combine returns unchanged, before anything is deleted or downloaded.
                EnsureInsideFolder(path, localFile);

                if (File.Exists(localFile))
                    File.Delete(localFile);

                await wc.DownloadFileTaskAsync(
                    $"{basePath}/{file}",
                    localFile);

                files.Add(localFile);
            }

            return files;
        }

        private static void EnsureInsideFolder(string folder, string localFile)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            var separator = Path.DirectorySeparatorChar.ToString();

            // The trailing separator stops a sibling folder such as /data/media2 from matching the
            // root /data/media.
            if (!root.EndsWith(separator))
                root += separator;

            var full = Path.GetFullPath(localFile);

            if (!full.StartsWith(root, StringComparison.Ordinal))
                throw new InvalidOperationException("The playlist contains an entry outside the target folder.");
        }

        [ExceptionHandler]
        public async Task<string> LoadFileTo(string file)
        {
            var wc = new WebClient();

            if (File.Exists(file))
                File.Delete(file);

            // Directory.Delete without the recursive flag throws if a folder at this path is not
            // empty.
            if (Directory.Exists(file))
                Directory.Delete(file);

            try
            {
                await wc.DownloadFileTaskAsync(mediaUrl, file);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }

            return file;
        }
    }
}
