/*
 * The kind of host device, written as snake_case strings; PC becomes "pc" and SmartPhone becomes
 * "smart_phone".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum DeviceType
    {
        PC,
        Laptop,
        Tablet,
        SmartPhone,
        SmartWatch,
        TV,
        SimPad,
        Misc,
        TabletApp
    }
}
