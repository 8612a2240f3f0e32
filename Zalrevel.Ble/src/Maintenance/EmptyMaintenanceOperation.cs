/*
 * A maintenance operation that only logs a warning and completes at once, without touching the
 * device.
 */
using System.Threading.Tasks;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Maintenance
{
    public class EmptyMaintenanceOperation:MaintenanceOperation
    {
        public EmptyMaintenanceOperation(string deviceId) : base(deviceId)
        {
        }
        public override Task RunAsync()
        {
            this.Warn("This is a placeholder, no Maintenance protocol has been defined here yet");
            return Task.CompletedTask;
        }
    }
}
