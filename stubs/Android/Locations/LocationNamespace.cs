// Stand-in of the Android.Locations namespace (Mono.Android): it is imported by the callers but none
// of its members is called, so the stand-in only declares the namespace.
namespace Android.Locations
{
    internal static class LocationNamespace
    {
    }
}
