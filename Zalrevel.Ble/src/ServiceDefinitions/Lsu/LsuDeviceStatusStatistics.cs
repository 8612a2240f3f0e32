/*
 * One JSON status log entry: a date that Newtonsoft.Json parses into DateTime, an error text and
 * an integer value.
 */
using System;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuDeviceStatusStatistics
    {
        [JsonProperty(PropertyName = "Date")]
        public DateTime Date { get; set; }

        [JsonProperty(PropertyName = "Err")]
        public string Error { get; set; }

        [JsonProperty(PropertyName = "Value")]
        public int Value { get; set; }
    }
}
