// Stand-in of Android.Content.PM.Permission (Mono.Android): the result of a permission check.
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
