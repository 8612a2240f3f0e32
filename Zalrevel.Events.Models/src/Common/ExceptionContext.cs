/*
 * Records where an exception was reported: the calling member, file and line, plus an optional
 * extra object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ExceptionContext
    {
        [JsonProperty("caller_member_name", Required = Required.DisallowNull)]
        public string CallerMemberName { get; set; }
        [JsonProperty("caller_file_path", Required = Required.Default)]
        public string CallerFilePath { get; set; }
        /// <summary>
        /// This field is an int, not an int?, so it is never null and is always written; it stays 0
        /// when not set.
        /// </summary>
        [JsonProperty("caller_line_number", Required = Required.Default)]
        public int CallerLineNumber { get; set; }

        /// <summary>
        /// AdditionalData is serialized by whatever shape it has at run time.
        /// </summary>
        [JsonProperty("additional_data", Required = Required.Default)]
        public object AdditionalData { get; set; }

        public ExceptionContext()
        {
        }

        /// <summary>
        /// The constructor copies its arguments as given and does no checks.
        /// </summary>
        public ExceptionContext(string callerMemberName, string callerFilePath, int callerLineNumber, object additionalData)
        {
            CallerMemberName = callerMemberName;
            CallerFilePath = callerFilePath;
            CallerLineNumber = callerLineNumber;
            AdditionalData = additionalData;
        }
    }
}
