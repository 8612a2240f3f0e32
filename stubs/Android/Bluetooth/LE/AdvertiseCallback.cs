// Stand-in of Android.Bluetooth.LE.AdvertiseCallback (Mono.Android): the result of starting to
// advertise. As on Android, the base methods do nothing.
namespace Android.Bluetooth.LE
{
    public abstract class AdvertiseCallback : Java.Lang.Object
    {
        public virtual void OnStartSuccess(AdvertiseSettings settingsInEffect) { }

        public virtual void OnStartFailure(AdvertiseFailure errorCode) { }
    }
}
