// Stand-in of Android.Content.BroadcastReceiver (Mono.Android): receives the intents sent to the
// contexts it is registered with.
namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}
