/*
 * Names module payloads and links each one to its class through TypeClass. The values are written
 * as numbers.
 */
using Zalrevel.Events.Models.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums.Module
{
    public enum ModuleName
    {
        [TypeClass(typeof(Models.Modules.SystemDisk))]
        SystemDisk
    }
}
