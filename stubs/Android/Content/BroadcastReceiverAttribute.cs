// Stand-in of Android.Content.BroadcastReceiverAttribute (Mono.Android): on Android it generates the
// manifest entry; here receivers are only registered at run time.
using System;

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
    }
}
