/*
 * Parses a JSON object string and writes each top-level key and its value to the console, one pair
 * per entry; nested values print as their JSON text.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils
{
    public static class PrintJson
    {
        public static void Print(string result)
        {
            foreach (KeyValuePair<string, JToken> keyValuePair in JObject.Parse(result))
            {
                Console.WriteLine("{0}: {1}", keyValuePair.Key, keyValuePair.Value);
            }
        }
    }
}
