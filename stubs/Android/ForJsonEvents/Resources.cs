// Stand-in of Android.Content.Res.Resources (Mono.Android): System holds the system-wide
// configuration (the host's installed UI culture as its locale) and the display metrics.
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration { Locale = new Java.Util.Locale(global::System.Globalization.CultureInfo.InstalledUICulture) };

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
    }
}
