// Stand-in for Xamarin.Essentials: the app's data folder on this machine.
// Setting: the environment variable TEAMREPORTER_DATA_DIR names the folder; without it the folder is
// <LocalApplicationData>/TeamReporter. It is read on every use, so a test can point it elsewhere.
// Preferences and SecureStorage live in essentials.json there; FileSystem's folders are files/ and cache/.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    static class DataFolder
    {
        public const string Setting = "TEAMREPORTER_DATA_DIR";

        public static string Path
        {
            get
            {
                var path = Environment.GetEnvironmentVariable(Setting);
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeamReporter");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string Sub(string name)
        {
            var path = System.IO.Path.Combine(Path, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
