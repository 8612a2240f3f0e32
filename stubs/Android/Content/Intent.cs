// Stand-in of Android.Content.Intent (Mono.Android): an action with flags and parcelable extras.
using System.Collections.Generic;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        private readonly Dictionary<string, Java.Lang.Object> _extras = new();

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// Internal here; Android's PutExtra is public, with overloads for many value types.
        /// </summary>
        internal Intent PutExtra(string name, Java.Lang.Object value)
        {
            _extras[name] = value;
            return this;
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return _extras.TryGetValue(name, out var value) ? value : null;
        }
    }
}
