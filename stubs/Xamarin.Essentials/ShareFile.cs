// Stand-in for Xamarin.Essentials.ShareFile.
namespace Xamarin.Essentials
{
    public class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }
}
