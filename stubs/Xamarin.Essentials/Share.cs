// Stand-in for Xamarin.Essentials.Share: prints the file the share sheet would offer.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"[share] would share {request.Title}: {request.File.FullPath}");
            return Task.CompletedTask;
        }
    }
}
