// Stand-in for Xamarin.Essentials.Vibration: this machine has no vibration motor, so, like Essentials on
// such a device, it reports the feature as not supported.
using System;

namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration) => throw new FeatureNotSupportedException("This machine has no vibration motor.");
    }
}
