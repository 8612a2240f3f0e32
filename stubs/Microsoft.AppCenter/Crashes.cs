// Stand-in of Microsoft.AppCenter.Crashes.Crashes: each handled error, with its properties, becomes
// a line of the AppCenter stand-in's log.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Write(typeof(Crashes), new { time = DateTime.UtcNow, service = "Crashes", error = exception.ToString(), properties });
        }
    }
}
