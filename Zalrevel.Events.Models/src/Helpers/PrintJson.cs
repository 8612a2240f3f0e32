/*
 * Parses a JSON object and writes each top-level key and value to the console. Nested values are
 * printed as their JSON text. Input that is not a JSON object makes JObject.Parse throw.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Zalrevel.Events.Models.Helpers
{
    public class PrintJson
    {
        public static void Print(String result)
        {
            JObject jObject = JObject.Parse(result);
            foreach(var jObj in jObject)
            {
                System.Console.WriteLine("{0}: {1}", jObj.Key, jObj.Value);
            }
        }
    }
}
