// Stand-in of Microsoft.AppCenter.Analytics.Analytics: each event, with its properties, becomes a
// line of the AppCenter stand-in's log.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            AppCenter.Write(typeof(Analytics), new { time = DateTime.UtcNow, service = "Analytics", name, properties });
        }
    }
}
