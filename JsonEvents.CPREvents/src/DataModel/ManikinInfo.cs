/*
 * Manikin identity payload. All fields are always serialized, with strings written as null when
 * unset, and IsNewFirmwareAvailable written as false when unset.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class ManikinInfo
    {
        [JsonProperty("manikin_name")]
        public string ManikinName { get; set; }
        
        [JsonProperty("manikin_type")]
        public string ManikinType { get; set; }

        [JsonProperty("manikin_mac_address")] 
        public string ManikinMacAddress { get; set; }
        
        [JsonProperty("manikin_serial_number")]
        public string ManikinSerialNumber { get; set; }

        /// <summary>
        /// Serialized under firmware_version, not under a key with the Ble prefix used by the
        /// property name.
        /// </summary>
        [JsonProperty("firmware_version")]
        public string BleFirmwareVersion { get; set; }

        [JsonProperty("new_firmware_available")] 
        public bool IsNewFirmwareAvailable { get; set; }
    } 
}
