/*
 * Holds one JSON entry of charge-start data: an integer list under key Bcap and an integer under
 * key Count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class BatterySocAtInitialCharge
    {
        [JsonProperty(PropertyName = "Bcap")]
        public List<int> Capacity { get; set; }

        [JsonProperty(PropertyName = "Count")]
        public int Count { get; set; }
    }
}
