/*
 * Serves as the abstract base for payloads that describe a hardware module's lifetime. ModuleType
 * and ModuleEventSendingTrigger carry no string converter, and Converter.Settings adds none, so
 * both are written as numbers; for example, ModuleType.CAN becomes 0.
 */
using Zalrevel.Events.Models.Enums.Module;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Base
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public abstract class ModuleLifetime
    {
        [JsonProperty("module_type", Required = Required.DisallowNull)]
        public ModuleType ModuleType { get; set; }

        /// <summary>
        /// ModelFamily is the only optional field here. It may be absent from the input and is left
        /// out of the output when null.
        /// </summary>
        [JsonProperty("model_family", Required = Required.Default)]
        public string ModelFamily { get; set; }

        [JsonProperty("device_model", Required = Required.DisallowNull)]
        public string DeviceModel { get; set; }

        [JsonProperty("module_event_sending_trigger", Required = Required.DisallowNull)]
        public ModuleEventSendingTrigger ModuleEventSendingTrigger { get; set; }

        [JsonProperty("uid", Required = Required.DisallowNull)]
        public string Uid { get; set; }

        [JsonProperty("serial_number", Required = Required.DisallowNull)]
        public string SerialNumber { get; set; }

        [JsonProperty("firmware_version", Required = Required.DisallowNull)]
        public string FirmWareVersion { get; set; }
    }
}
