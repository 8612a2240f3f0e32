// Stand-in of Android.Content.ContentResolver (Mono.Android): the handle Settings.Secure reads
// through; there are no content providers here.
namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
    }
}
