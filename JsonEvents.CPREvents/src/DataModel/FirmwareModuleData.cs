/*
 * One firmware module entry in ManikinFirmwareData's dfu_data list.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel
{
    public class FirmwareModuleData
    {
        [JsonProperty("module_name")]
        public string ModuleName { get; set; }
        [JsonProperty("current_firmware_version")]
        public string CurrentFirmwareVersion { get; set; }
        /// <summary>
        /// Serialized under update_firmware_version, not under a key matching the property name.
        /// </summary>
        [JsonProperty("update_firmware_version")]
        public string AvailableFirmwareVersion { get; set; }
    }
}
