// Stand-in of Android.Content.IntentFilter (Mono.Android): the actions a receiver listens for.
namespace Android.Content
{
    public class IntentFilter : Java.Lang.Object
    {
        private readonly string _action;

        public IntentFilter(string action)
        {
            _action = action;
        }

        internal bool HasAction(string action) => action == _action;
    }
}
