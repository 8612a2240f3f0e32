// Stand-in of Android.OS.Build (Mono.Android), the parts 002 reads: the maker is the host's
// hardware vendor as Linux reports it, the ABI is the host's processor architecture in Android's
// names.
using System.IO;
using System.Runtime.InteropServices;

namespace Android.OS
{
    public partial class Build
    {
        private const string VendorFile = "/sys/class/dmi/id/sys_vendor";

        public static string Manufacturer => File.Exists(VendorFile) ? File.ReadAllText(VendorFile).Trim() : "unknown";

        public static string CpuAbi => RuntimeInformation.OSArchitecture switch
        {
            Architecture.X64   => "x86_64",
            Architecture.X86   => "x86",
            Architecture.Arm64 => "arm64-v8a",
            Architecture.Arm   => "armeabi-v7a",
            var other          => other.ToString().ToLowerInvariant()
        };
    }
}
