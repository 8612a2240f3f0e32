// Stand-in of Android.OS.BuildVersionCodes (Mono.Android): the API levels the callers compare with.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        O = 26,
        Q = 29,
        R = 30,
        S = 31
    }
}
