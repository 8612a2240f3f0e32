// Stand-in for Xamarin.Essentials.VersionTracking: the versions and builds that ran are kept in
// Preferences (so in the data folder) and compared with AppInfo's on the first call.
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        const string SharedName = "xamarin.essentials.versiontracking";
        const string VersionsKey = "VersionTracking.Versions";
        const string BuildsKey = "VersionTracking.Builds";

        static bool tracked;
        static bool isFirstLaunchEver;
        static bool isFirstLaunchForCurrentVersion;

        public static void Track()
        {
            if (tracked)
                return;
            tracked = true;
            var versions = Read(VersionsKey);
            var builds = Read(BuildsKey);
            isFirstLaunchEver = versions.Count == 0;
            isFirstLaunchForCurrentVersion = !versions.Contains(CurrentVersion);
            if (isFirstLaunchForCurrentVersion)
                versions.Add(CurrentVersion);
            if (!builds.Contains(AppInfo.BuildString))
                builds.Add(AppInfo.BuildString);
            Preferences.Set(VersionsKey, string.Join("|", versions), SharedName);
            Preferences.Set(BuildsKey, string.Join("|", builds), SharedName);
        }

        static List<string> Read(string key) =>
            (Preferences.Get(key, null, SharedName) ?? string.Empty).Split('|').Where(s => s.Length > 0).ToList();

        public static bool IsFirstLaunchEver
        {
            get
            {
                Track();
                return isFirstLaunchEver;
            }
        }

        public static bool IsFirstLaunchForCurrentVersion
        {
            get
            {
                Track();
                return isFirstLaunchForCurrentVersion;
            }
        }

        public static string CurrentVersion => AppInfo.VersionString;
    }
}
