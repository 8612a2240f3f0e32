/*
 * Top-level event envelope, written to JSON by Serialize.ToJson and read back by FromJson. The
 * parameterless constructor stamps the current time, fills the app name, version and namespace
 * from IApplicationInfo, and creates an empty Data. The two-argument constructor runs that first
 * and then adds the event type and the schema, serial number and session id copied from
 * EventCommonProperties. Both constructors leave ClientId and UserId null, so the caller must set
 * them if they are wanted.
 */
using System;
using JsonEvents.CPREvents.ClientSpecificClass.ApplicationInfo;
using JsonEvents.CPREvents.ClientSpecificClass.Abstractions;
using JsonEvents.CPREvents.Enums;
using Newtonsoft.Json;
using JsonEvents.Utils;

namespace JsonEvents.CPREvents.DataModel 
{ 
    public class Event
    {
        /// <summary>
        /// Field initializers run before any constructor body, so this instance is ready when the
        /// constructor reads app info from it.
        /// </summary>
        private readonly IApplicationInfo _applicationInfo = ApplicationInfoService.Create();
        
        public Event()
        {
            // Milliseconds since the Unix epoch, which do not depend on the local offset; one
            // second past the epoch gives 1000.
            EventTimeStampMs = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            ApplicationVersion = _applicationInfo.GetApplicationVersion();
            ApplicationName = _applicationInfo.GetApplicationName();
            ApplicationNamespace = _applicationInfo.GetApplicationNameSpace();
            Data = new Data();
        }
        
        /// <summary>
        /// eventCommonProperties is dereferenced without a check, so passing null throws only after
        /// this() has already filled the time and app fields.
        /// </summary>
        public Event(EventCommonProperties eventCommonProperties, EventType eventType) : this()
        {
            EventType = eventType.StringValue();
            EventDataSchema = eventCommonProperties.EventDataSchema;
            ApplicationSerialNumber = eventCommonProperties.ApplicationSerialNumber;
            ApplicationSessionId = eventCommonProperties.ApplicationSessionId;
        }
        
        [JsonProperty("event_type")]
        public string EventType { get; set; } 
        
        [JsonProperty("event_data_schema")]
        public string EventDataSchema { get; set; } 
        
        [JsonProperty("event_timestamp_ms")]
        public long EventTimeStampMs { get; set; }
        
        [JsonProperty("application_session_id")]
        public string ApplicationSessionId { get; set; } 
        
        [JsonProperty("application_serial_number")]
        public string ApplicationSerialNumber { get; set; }  
        
        [JsonProperty("application_version")]
        public string ApplicationVersion { get; set; } 
        
        [JsonProperty("application_name")]
        public string ApplicationName { get; set; } 

        [JsonProperty("application_namespace")]
        public string ApplicationNamespace { get; set; } 
        
        [JsonProperty("client_id")]
        public string ClientId { get; set; } 
        
        [JsonProperty("user_id")]
        public string UserId { get; set; } 

        [JsonProperty("data")]
        public Data Data { get; set; } 

        /// <summary>
        /// Json.NET calls the parameterless constructor first, so the timestamp and app fields get
        /// fresh local values. Properties present in the JSON then overwrite them, and any that are
        /// absent keep the fresh values.
        /// </summary>
        public static Event FromJson(string json) => JsonConvert.DeserializeObject<Event>(json, Converter.Settings);
    } 
}
