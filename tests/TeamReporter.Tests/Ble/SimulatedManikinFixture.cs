using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zalrevel.Ble;

namespace TeamReporter.Tests.Ble
{
    /// <summary>
    /// Names the simulated manikins for the Android stand-in before its Bluetooth stack starts: the
    /// sample session file and a second, farther manikin. The scanner is one per process, so every
    /// BLE test runs in this one collection.
    /// </summary>
    public sealed class SimulatedManikinFixture
    {
        public const string Address = "C0:FF:EE:00:00:01";
        public const string FarAddress = "C0:FF:EE:00:00:02";

        // The stand-in reads the setting once, when any test first starts its Bluetooth stack (an app's start
        // does too), so it is set as the test assembly loads.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void NameTheManikins()
        {
            var data = Path.Combine(AppContext.BaseDirectory, "Ble", "Data");
            Environment.SetEnvironmentVariable("MANIKIN_SESSION_FILE",
                Path.Combine(data, "manikin-session.txt") + Path.PathSeparator + Path.Combine(data, "manikin-far.txt"));
        }

        public async Task<Device> FindAsync(string address = Address)
        {
            await Scanner.Instance.StartScanningAsync();
            return await Scanner.Instance.WaitForDeviceToAppearAsync(d => d.Id == address, 5000);
        }

        public async Task<Device> ConnectAsync()
        {
            var device = await FindAsync();
            Assert.True(await device.ConnectAsync());
            return device;
        }

        /// <summary>
        /// Stopping the scan makes the scanner forget disconnected devices (on its next one-second
        /// tick), so the next test starts from a fresh device.
        /// </summary>
        public async Task ForgetDisconnectedDevicesAsync()
        {
            await Scanner.Instance.StopScanningAsync();
            for (var i = 0; i < 30 && Scanner.Instance.GetDevices(d => d.IsDisconnected).Any(); i++)
            {
                await Task.Delay(100);
            }
        }
    }

    [CollectionDefinition(Name)]
    public sealed class SimulatedManikinCollection : ICollectionFixture<SimulatedManikinFixture>
    {
        public const string Name = "Simulated manikin";
    }
}
