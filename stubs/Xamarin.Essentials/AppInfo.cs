// Stand-in for Xamarin.Essentials.AppInfo: name and version come from the program's entry assembly
// (the head); settings are opened by printing what would be shown.
using System;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        static AssemblyName Entry => (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName();

        public static string Name => Entry.Name;

        public static string PackageName => Entry.Name.ToLowerInvariant();

        public static Version Version => new Version(Entry.Version.Major, Entry.Version.Minor, Math.Max(0, Entry.Version.Build));

        public static string VersionString => Version.ToString();

        public static string BuildString => Math.Max(0, Entry.Version.Revision).ToString();

        public static void ShowSettingsUI() => Console.WriteLine($"[settings] would open the settings of {PackageName}");
    }
}
