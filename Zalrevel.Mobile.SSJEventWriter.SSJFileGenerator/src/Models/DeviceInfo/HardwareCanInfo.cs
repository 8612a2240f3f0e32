/*
 * Settable model implementing IHardwareCanInfo that pairs a module name with that module's current
 * firmware version string.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo
{
    public class HardwareCanInfo : IHardwareCanInfo
    {
        public string ModuleName { get; set; }
        public string CurrentFirmwareVersion { get; set; }
    }
}
