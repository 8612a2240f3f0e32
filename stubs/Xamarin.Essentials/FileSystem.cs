// Stand-in for Xamarin.Essentials.FileSystem: the app's folders are files/ and cache/ in the data folder.
namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => DataFolder.Sub("files");

        public static string CacheDirectory => DataFolder.Sub("cache");
    }
}
