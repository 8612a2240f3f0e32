// Stand-in of Android.OS.Build (Mono.Android): the simulated phone reports Android 12 (API S) and the
// host machine's name as its model.
using System;

namespace Android.OS
{
    public partial class Build
    {
        public static string Model => Environment.MachineName;

        public partial class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.S;
        }
    }
}
