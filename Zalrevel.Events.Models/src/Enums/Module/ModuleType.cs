/*
 * The bus or link type of a module; it is written as a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums.Module
{
    public enum ModuleType
    {
        CAN
    }
}
