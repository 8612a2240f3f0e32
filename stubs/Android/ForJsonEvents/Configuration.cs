// Stand-in of Android.Content.Res.Configuration (Mono.Android): the locale of a configuration.
namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; }
    }
}
