// Stand-in of Android.Bluetooth.LE.BluetoothLeAdvertiser (Mono.Android): the phone advertising
// itself. No simulated device scans, so an advertisement is only kept until it is stopped; starting
// twice with one callback fails as on Android.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.Bluetooth.LE
{
    public sealed class BluetoothLeAdvertiser : Java.Lang.Object
    {
        private readonly Dictionary<AdvertiseCallback, AdvertiseData> _advertisements = new();

        public void StartAdvertising(AdvertiseSettings settings, AdvertiseData advertiseData, AdvertiseCallback callback)
        {
            bool started;
            lock (_advertisements)
            {
                started = _advertisements.TryAdd(callback, advertiseData);
            }

            Task.Run(() =>
            {
                if (started) callback.OnStartSuccess(settings);
                else callback.OnStartFailure(AdvertiseFailure.AlreadyStarted);
            });
        }

        public void StopAdvertising(AdvertiseCallback callback)
        {
            lock (_advertisements)
            {
                _advertisements.Remove(callback);
            }
        }
    }
}
