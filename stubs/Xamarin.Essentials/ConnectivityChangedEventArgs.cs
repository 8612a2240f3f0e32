// Stand-in for Xamarin.Essentials.ConnectivityChangedEventArgs.
using System;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Has no ConnectionProfiles, unlike Xamarin.Essentials.
    /// </summary>
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

        public NetworkAccess NetworkAccess { get; }
    }
}
