// Stand-in of Android.Bluetooth.LE.ScanCallback (Mono.Android): the events of an LE scan. As on
// Android, the base methods do nothing.
using System.Collections.Generic;

namespace Android.Bluetooth.LE
{
    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result) { }

        public virtual void OnBatchScanResults(IList<ScanResult> results) { }

        public virtual void OnScanFailed(ScanFailure errorCode) { }
    }
}
