// Stand-in of Android.Util.DisplayMetrics (Mono.Android): the screen size in pixels, set by the
// platform that shows the screen, as Android fills it from the display.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }
}
