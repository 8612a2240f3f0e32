// Stand-in of Android.Bluetooth.LE.AdvertiseSettings (Mono.Android): how the phone advertises.
namespace Android.Bluetooth.LE
{
    /// <summary>
    /// TX power is fixed at Android's default of medium, because this builder has no
    /// SetTxPowerLevel and no SetTimeout.
    /// </summary>
    public sealed class AdvertiseSettings : Java.Lang.Object
    {
        private AdvertiseSettings(AdvertiseMode mode, bool isConnectable)
        {
            Mode = mode;
            IsConnectable = isConnectable;
        }

        public AdvertiseMode Mode { get; }

        public bool IsConnectable { get; }

        public AdvertiseTx TxPowerLevel => AdvertiseTx.PowerMedium;

        public sealed class Builder : Java.Lang.Object
        {
            private AdvertiseMode _mode = AdvertiseMode.LowPower;
            private bool _isConnectable = true;

            public Builder SetAdvertiseMode(AdvertiseMode mode)
            {
                _mode = mode;
                return this;
            }

            public Builder SetConnectable(bool isConnectable)
            {
                _isConnectable = isConnectable;
                return this;
            }

            public AdvertiseSettings Build() => new AdvertiseSettings(_mode, _isConnectable);
        }
    }
}
