/*
 * Names primitive value kinds, written as snake_case strings such as "bool" and "double".
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Enums
{
    [JsonConverter(typeof(StringEnumConverter), typeof(SnakeCaseNamingStrategy))]
    public enum DataType
    {
        Bool,
        Double,
        Int,
        Long,
        String
    }
}
