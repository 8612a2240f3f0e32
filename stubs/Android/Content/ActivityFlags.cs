// Stand-in of Android.Content.ActivityFlags (Mono.Android): the intent flags the callers add.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        NewTask = 0x10000000,
        ExcludeFromRecents = 0x00800000
    }
}
