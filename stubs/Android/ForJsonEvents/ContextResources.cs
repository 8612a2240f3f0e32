// Stand-in of Android.Content.Context (Mono.Android), the parts 002 reads: the content resolver
// and the system resources.
using Android.Content.Res;

namespace Android.Content
{
    public partial class Context
    {
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public Resources Resources => Resources.System;
    }
}
