// Stand-in of Android.Bluetooth.LE.ScanFilter (Mono.Android). The callers pass no filter, so every
// advertisement is reported; the stand-in has no criteria to match.
namespace Android.Bluetooth.LE
{
    public sealed class ScanFilter : Java.Lang.Object
    {
    }
}
