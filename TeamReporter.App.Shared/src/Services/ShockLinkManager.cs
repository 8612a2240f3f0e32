/*
 * Singleton that looks for the nearest Bluetooth device through the Scanner singleton and connects
 * to it. It records the outcome in ConnectionState and the milliseconds the connect call took.
 * ConnectAsync subscribes to the scanner's connect, disconnect and error events and then runs one
 * timed scan. After that scan, scanning is started again.
 */
using Zalrevel.Ble;
using Zalrevel.Ble.Constants.Enums;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Models.ConnectionModule;

namespace TeamReporter.App.Shared.Services
{
    public class ShockLinkManager
    {
        public ShockLinkConnectionState ConnectionState { get; set; }

        public long SpentTimeForTheLastConnectionProccess { get; private set; }

        /// <summary>
        /// Created once when the type loads; the private constructor keeps other code from making
        /// further instances.
        /// </summary>
        public static ShockLinkManager Current { get; private set; } = new ShockLinkManager();

        private ShockLinkManager() { }

        [AsyncErrorHandler]
        public async Task ConnectAsync()
        {
            Scanner.Instance.DeviceConnected += OnConnected;
            Scanner.Instance.DeviceDisconnected += OnDisconnect;
            Scanner.Instance.BluetoothError += OnBluetoothErrorHandler;

            var device = await ScanForDevices();
        }

        public bool IsConnected { get; set; }

        [AsyncErrorHandler]
        private async Task<Device> ScanForDevices()
        {
            await Scanner.Instance.StartScanningAsync().ConfigureAwait(true);

            // Scanning runs for five seconds so that nearby devices can be found before the
            // closest one is picked.
            await Task.Delay(TimeSpan.FromSeconds(5)).ConfigureAwait(true);

            var device = Scanner.Instance.GetClosestDeviceOrDefault();

            // On iOS a device last seen more than three seconds ago counts as not found. With now
            // at 10:00:05 the cutoff is 10:00:02, so a LastSeen of 10:00:01 is rejected.
            if (device is null
                || (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS
                    && DateTime.UtcNow.AddSeconds(-3) > device.LastSeen))
            {
                ConnectionState = ShockLinkConnectionState.NotFound;
            }
            else
            {
                ConnectionState = ShockLinkConnectionState.Connecting;

                var watch = Stopwatch.StartNew();

                await device.ConnectAsync();

                watch.Stop();
                SpentTimeForTheLastConnectionProccess = watch.ElapsedMilliseconds;
                watch = null;
            }

            await Scanner.Instance.StartScanningAsync().ConfigureAwait(true);

            return device;
        }

        private void OnConnected(object sender, Device device)
        {
        }

        private void OnDisconnect(object sender, Device device)
        {
        }

        private void OnBluetoothErrorHandler(object sender, BluetoothStatus device)
        {
        }
    }
}
