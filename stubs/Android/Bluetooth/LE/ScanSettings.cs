// Stand-in of Android.Bluetooth.LE.ScanSettings (Mono.Android). The scan mode sets how often an
// advertisement is reported.
namespace Android.Bluetooth.LE
{
    public sealed class ScanSettings : Java.Lang.Object
    {
        private ScanSettings(ScanMode scanMode)
        {
            ScanMode = scanMode;
        }

        internal ScanMode ScanMode { get; }

        public sealed class Builder : Java.Lang.Object
        {
            private ScanMode _scanMode = ScanMode.LowPower;

            public Builder SetMatchMode(BluetoothScanMatchMode matchMode) => this;

            public Builder SetScanMode(ScanMode scanMode)
            {
                _scanMode = scanMode;
                return this;
            }

            /// <summary>
            /// Legacy or extended advertisements: the simulated manikins send legacy ones, which
            /// both settings report.
            /// </summary>
            public Builder SetLegacy(bool legacy) => this;

            public ScanSettings Build() => new ScanSettings(_scanMode);
        }
    }
}
