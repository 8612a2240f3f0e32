/*
 * Extension method that serializes an Event to JSON with the shared Converter settings.
 */
using Newtonsoft.Json;
 
namespace JsonEvents.CPREvents.DataModel
{
    public static class Serialize
    {
        public static string ToJson(this Event self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }
}
