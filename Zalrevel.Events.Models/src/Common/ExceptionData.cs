/*
 * Wraps an exception's details together with an ExceptionContext into a serializable object.
 * Context is never set by either constructor and must be assigned by the caller.
 */
using System;
using Zalrevel.Events.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ExceptionData
    {
        [JsonProperty("type", Required = Required.DisallowNull)]
        public string Type { get; set; }

        [JsonProperty("message", Required = Required.Default)]
        public string Message { get; set; }

        [JsonProperty("stack_trace", Required = Required.Default)]
        public string StackTrace { get; set; }
        
        [JsonProperty("source", Required = Required.Default)]
        public string Source { get; set; }

        [JsonProperty("exception_context", Required = Required.DisallowNull)]
        public ExceptionContext ExceptionContext { get; set; }
        
        [JsonProperty("context", Required = Required.Default)]
        public Context Context { get; set; }
        
        
        public ExceptionData()
        {
        }

        /// <summary>
        /// Type takes the simple class name without its namespace, such as
        /// "InvalidOperationException". StackTrace is null for an exception that was created but
        /// never thrown. A null e throws NullReferenceException.
        /// </summary>
        public ExceptionData(Exception e, ExceptionContext exceptionContext)
        {
            Type = e.GetType().Name;
            Message = e.Message;
            StackTrace = e.StackTrace;
            Source = e.Source;
            ExceptionContext = exceptionContext;
        }
    }
}
