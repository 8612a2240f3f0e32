/*
 * Values shared across events, copied into each one by Event's two-argument constructor.
 */
namespace JsonEvents.CPREvents.DataModel {
    public class EventCommonProperties
    {
        public string EventDataSchema { get; set; }
        public string ApplicationSessionId { get; set; }
        public string ApplicationSerialNumber { get; set; }
    }
}
