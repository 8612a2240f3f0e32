/*
 * Carries a JSON entry pairing a list of integers named Range with an integer Count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuTemperatureStatistics
    {
        [JsonProperty("Range")]
        public List<int> Range { get; set; }

        [JsonProperty("Count")]
        public int Count { get; set; }
    }
}
