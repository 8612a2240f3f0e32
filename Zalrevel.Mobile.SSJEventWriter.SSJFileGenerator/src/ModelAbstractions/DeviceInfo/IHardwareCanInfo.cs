/*
 * JSON contract for one hardware module entry; opt-in serialization means only module_name and
 * firmware_version are written or read.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IHardwareCanInfo
    {
        [JsonProperty("module_name")]
        string ModuleName { get; set; }

        [JsonProperty("firmware_version")]
        string CurrentFirmwareVersion { get; set; }
    }
}
