// Stand-in for Xamarin.Essentials.ShareFileRequest.
namespace Xamarin.Essentials
{
    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }
}
