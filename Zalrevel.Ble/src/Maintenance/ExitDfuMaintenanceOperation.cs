/*
 * A maintenance operation that waits for the scanner to find the device with this id, then tells
 * that device to leave DFU mode.
 */
using System.Threading.Tasks;

namespace Zalrevel.Ble.Maintenance
{
    public class ExitDfuMaintenanceOperation:MaintenanceOperation
    {
        public ExitDfuMaintenanceOperation(string deviceId) : base(deviceId)
        {
        }

        public override async Task RunAsync()
        {
            var device = await Scanner.Instance.WaitForDeviceToAppearAsync(DeviceId);
            await device.ExitDfuModeAsync();
        }
    }
}
