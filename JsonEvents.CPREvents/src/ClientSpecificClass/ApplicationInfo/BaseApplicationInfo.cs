/*
 * Reads app name, package name and version from Xamarin.Essentials AppInfo, so each call reflects
 * the installed package.
 */
using Xamarin.Essentials;

namespace JsonEvents.CPREvents.ClientSpecificClass.ApplicationInfo
{

    public class BaseApplicationInfo : Abstractions.IApplicationInfo
    {
        public string GetApplicationName()
        {
            return AppInfo.Name;
        }

        public string GetApplicationNameSpace()
        {
            // Returns the package name as is.
            return AppInfo.PackageName;
        }

        public string GetApplicationVersion()
        {
            // Joins display version and build with a spaced hyphen, e.g. VersionString "1.2.0" and
            // BuildString "45" give "1.2.0 - 45".
            return AppInfo.VersionString + " - " + AppInfo.BuildString;
        }
    }
}
