// Stand-in for Xamarin.Essentials.Browser: prints the address it would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine($"[browser] would open {new Uri(uri).AbsoluteUri} ({launchMode})");
            return Task.CompletedTask;
        }
    }
}
