/*
 * Forwards Android BLE scan callbacks to Scanner.Instance, dropping null results; a batch is
 * replayed one result at a time.
 */
using System.Collections.Generic;
using Android.Bluetooth.LE;

namespace Zalrevel.Ble.Specific
{
    public class ScanCallbackImplementation : ScanCallback
    {
        public static readonly ScanCallbackImplementation Instance = new ScanCallbackImplementation();

        private ScanCallbackImplementation() { }

        public override void OnScanFailed(ScanFailure errorCode) => Scanner.Instance.OnScanFailed(errorCode);

        public override void OnBatchScanResults(IList<ScanResult> results)
        {
            if (results == null)
                return;

            // Each batch entry goes through OnScanResult, so it gets the same null check and is
            // reported as AllMatches.
            foreach (ScanResult scanResult in results)
                OnScanResult(ScanCallbackType.AllMatches, scanResult);
        }

        public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            if (result == null) return;

            Scanner.Instance.OnScanResult(callbackType, result);
        }
    }
}
