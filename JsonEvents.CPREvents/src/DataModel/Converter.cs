/*
 * Shared Json.NET settings that Event.FromJson and Serialize.ToJson both pass, so events are read
 * and written under the same rules.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonEvents.CPREvents.DataModel
{
    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter
                {
                    // MetadataPropertyHandling.Ignore stops $-prefixed metadata such as $type from
                    // being acted on, DateParseHandling.None keeps date-like text as plain
                    // strings, and this converter treats dates without an offset as UTC.
                    DateTimeStyles = DateTimeStyles.AssumeUniversal,
                },
            },
        };
    }
}
