/*
 * Firmware update payload made of an event-type string and the list of FirmwareModuleData entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel {
    public class ManikinFirmwareData {
        [JsonProperty("dfu_event_type")]
        public string FirmwareEventType { get; set; }
        
        [JsonProperty("dfu_data")]
        public List<FirmwareModuleData> FirmwareModules { get; set; }
    }
}
