// Stand-in of Android.Bluetooth.LE.BluetoothLeScanner (Mono.Android): while a scan runs, each
// advertisement of each simulated manikin in range is reported to the scan's callback. Low-latency
// scanning hears every advertisement; balanced and low-power scanning hear fewer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.Bluetooth.LE
{
    /// <summary>
    /// Filters and all settings other than ScanMode are ignored, so each manikin that is not
    /// restarting goes to every scan. Android reports only results that match a filter.
    /// </summary>
    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        private readonly BluetoothAdapter _adapter;
        private readonly Dictionary<ScanCallback, CancellationTokenSource> _scans = new();

        internal BluetoothLeScanner(BluetoothAdapter adapter)
        {
            _adapter = adapter;
        }

        public void StartScan(IList<ScanFilter> filters, ScanSettings settings, ScanCallback callback)
        {
            var cancellation = new CancellationTokenSource();
            lock (_scans)
            {
                if (_scans.ContainsKey(callback))
                {
                    Task.Run(() => callback.OnScanFailed(ScanFailure.AlreadyStarted));
                    return;
                }

                _scans.Add(callback, cancellation);
            }

            var intervalMs = SimulatedManikin.AdvertisingIntervalMs * (settings?.ScanMode switch
            {
                ScanMode.LowLatency => 1,
                ScanMode.Balanced => 4,
                _ => 10
            });
            _ = ScanAsync(callback, intervalMs, cancellation.Token);
        }

        public void StopScan(ScanCallback callback)
        {
            lock (_scans)
            {
                if (_scans.Remove(callback, out var cancellation))
                {
                    cancellation.Cancel();
                }
            }
        }

        private async Task ScanAsync(ScanCallback callback, int intervalMs, CancellationToken token)
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    foreach (var manikin in _adapter.Manikins.Where(m => !m.IsRestarting))
                    {
                        var result = new ScanResult(_adapter.GetRemoteDevice(manikin.Address), manikin.Rssi, new ScanRecord(manikin.ScanRecordBytes), isConnectable: true);
                        try
                        {
                            // The type is always AllMatches, so Android's first-match and
                            // match-lost callback types never occur here.
                            callback.OnScanResult(ScanCallbackType.AllMatches, result);
                        }
                        catch (Exception exception)
                        {
                            AndroidEnvironment.Raise(this, exception);
                        }
                    }

                    await Task.Delay(intervalMs, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
