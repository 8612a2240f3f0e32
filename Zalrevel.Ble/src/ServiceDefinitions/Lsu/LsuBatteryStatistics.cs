/*
 * Maps the JSON battery statistics object: the charge count, total and average minutes, and a
 * ChStartAt list of BatterySocAtInitialCharge entries, bound by Newtonsoft.Json through the
 * attribute keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuBatteryStatistics
    {
        [JsonProperty(PropertyName = "Chargings")]
        public int NumberOfCharges { get; set; }

        [JsonProperty(PropertyName = "Tot_Mins")]
        public int TotalMinutes { get; set; }

        [JsonProperty(PropertyName = "Avg_Mins")]
        public int AverageMinutes { get; set; }

        [JsonProperty(PropertyName = "ChStartAt")]
        public List<BatterySocAtInitialCharge> BatterySocAtInitialCharges { get; set; }
    }
}
