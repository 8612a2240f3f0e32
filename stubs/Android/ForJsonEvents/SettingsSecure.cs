// Stand-in of Android.Provider.Settings.Secure (Mono.Android), the device id 002 reads: ANDROID_ID
// is a 64-bit hex id per device; here it is taken from the host's machine id.
using System.IO;
using Android.Content;

namespace Android.Provider
{
    public partial class Settings
    {
        public class Secure
        {
            public const string AndroidId = "android_id";

            private const string MachineIdFile = "/etc/machine-id";

            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId || !File.Exists(MachineIdFile))
                    return null;

                var machineId = File.ReadAllText(MachineIdFile).Trim();
                return machineId.Length > 16 ? machineId.Substring(0, 16) : machineId;
            }
        }
    }
}
