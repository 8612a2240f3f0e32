// Stand-in for Xamarin.Essentials.Connectivity. Setting: the environment variable TEAMREPORTER_OFFLINE=1
// (or true) switches the Internet off, to run the offline paths; otherwise the access is Internet (the
// backend stand-in is on this machine). It is read on every call. SetOffline (stand-in only) changes
// the setting while the program runs and, like the real event, raises ConnectivityChanged on the main
// thread.
using System;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public const string OfflineSetting = "TEAMREPORTER_OFFLINE";

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        public static NetworkAccess NetworkAccess
        {
            get
            {
                var offline = Environment.GetEnvironmentVariable(OfflineSetting);
                return offline == "1" || string.Equals(offline, "true", StringComparison.OrdinalIgnoreCase) ? NetworkAccess.None : NetworkAccess.Internet;
            }
        }

        public static void SetOffline(bool offline)
        {
            var before = NetworkAccess;
            Environment.SetEnvironmentVariable(OfflineSetting, offline ? "1" : null);
            if (NetworkAccess == before)
                return;
            var args = new ConnectivityChangedEventArgs(NetworkAccess);
            MainThread.BeginInvokeOnMainThread(() => ConnectivityChanged?.Invoke(null, args));
        }
    }
}
