// Stand-in for Xamarin.Essentials.MainThread: runs on Xamarin.Forms' main thread, which the headless
// platform (stubs/Xamarin.Forms.Platform.Headless) provides through Device.PlatformServices.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
                Device.BeginInvokeOnMainThread(action);
            else
                action();
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            if (Device.IsInvokeRequired)
                return Device.InvokeOnMainThreadAsync(action);
            action();
            return Task.CompletedTask;
        }
    }
}
