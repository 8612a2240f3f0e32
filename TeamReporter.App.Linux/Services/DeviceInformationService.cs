using System;
using System.IO;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Linux.Services
{
    /// <summary>
    /// The device id is this machine's id (systemd's machine-id), which stays the same between runs.
    /// </summary>
    public class DeviceInformationService : IDeviceInformationService
    {
        private const string MachineIdFile = "/etc/machine-id";

        public string GetDeviceId()
        {
            return File.Exists(MachineIdFile) ? File.ReadAllText(MachineIdFile).Trim() : Environment.MachineName;
        }
    }
}
