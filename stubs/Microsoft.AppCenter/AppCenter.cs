// Stand-in of Microsoft.AppCenter.AppCenter: Start turns on the services it is given; their records
// are appended as JSON lines to analytics.log in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using Xamarin.Essentials;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly HashSet<Type> started = new HashSet<Type>();
        private static readonly object fileLock = new object();

        public static void Start(string appSecret, params Type[] services)
        {
            lock (started)
                started.UnionWith(services);
        }

        internal static void Write(Type service, object record)
        {
            // As in the SDK, a service that was not started drops what it is given.
            lock (started)
                if (!started.Contains(service))
                    return;

            // Shared for writing: the Event Hubs stand-in appends its events to the same file.
            var line = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(record) + "\n");
            lock (fileLock)
                using (var log = new FileStream(Path.Combine(Path.GetDirectoryName(FileSystem.AppDataDirectory), "analytics.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    log.Write(line, 0, line.Length);
        }
    }
}
