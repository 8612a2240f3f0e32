/*
 * Holds the shared Json.NET settings used by SsjFileWriter.FromJson and ToJson: metadata
 * properties are ignored, date strings are not turned into dates during parsing, ISO dates are
 * read as UTC, output is indented and null values are dropped.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Globalization;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator
{
    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter {DateTimeStyles = DateTimeStyles.AssumeUniversal}
            },
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
        };
    }
}
