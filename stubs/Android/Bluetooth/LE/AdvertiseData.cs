// Stand-in of Android.Bluetooth.LE.AdvertiseData (Mono.Android): what the phone advertises.
using System.Collections.Generic;
using Android.OS;

namespace Android.Bluetooth.LE
{
    /// <summary>
    /// Only the device name, TX power and service UUIDs can be set here. Android's builder also
    /// takes manufacturer and service data, and its getters are public rather than internal.
    /// </summary>
    public sealed class AdvertiseData : Java.Lang.Object
    {
        private AdvertiseData(bool includeDeviceName, bool includeTxPowerLevel, IList<ParcelUuid> serviceUuids)
        {
            IncludeDeviceName = includeDeviceName;
            IncludeTxPowerLevel = includeTxPowerLevel;
            ServiceUuids = serviceUuids;
        }

        internal bool IncludeDeviceName { get; }

        internal bool IncludeTxPowerLevel { get; }

        internal IList<ParcelUuid> ServiceUuids { get; }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly List<ParcelUuid> _serviceUuids = new();
            private bool _includeDeviceName;
            private bool _includeTxPowerLevel;

            public Builder SetIncludeDeviceName(bool include)
            {
                _includeDeviceName = include;
                return this;
            }

            public Builder SetIncludeTxPowerLevel(bool include)
            {
                _includeTxPowerLevel = include;
                return this;
            }

            public Builder AddServiceUuid(ParcelUuid serviceUuid)
            {
                _serviceUuids.Add(serviceUuid);
                return this;
            }

            public AdvertiseData Build() => new AdvertiseData(_includeDeviceName, _includeTxPowerLevel, _serviceUuids.ToArray());
        }
    }
}
