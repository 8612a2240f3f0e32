/*
 * JSON contract for a manikin's type, serial number, lifetime data and list of hardware modules,
 * with the interface-typed members bound to concrete classes through converters.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IManikinInfo
    {
        [JsonProperty("manikin_type")]
        string ManikinType { get; set; }

        [JsonProperty("serial_number")]
        string SerialNumber { get; set; }

        /// <summary>
        /// A null value omits the key. ConcreteConverter is given LifeTimeData as the concrete type
        /// to use for this interface-typed property.
        /// </summary>
        [JsonProperty("life_time_data", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.LifeTime.LifeTimeData>))]
        ILifetimeData LifetimeData { get; set; }

        /// <summary>
        /// Despite its name, FirmwareVersion holds the module list written as hardware_can_info.
        /// ConcreteListConverter is given HardwareCanInfo as the element type, and a null list
        /// leaves the key out.
        /// </summary>
        [JsonProperty("hardware_can_info", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteListConverter<HardwareCanInfo>))]
        List<IHardwareCanInfo> FirmwareVersion { get; set; }
    }
}
