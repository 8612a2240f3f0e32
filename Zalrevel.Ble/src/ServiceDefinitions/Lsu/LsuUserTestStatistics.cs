/*
 * Carries one JSON test record; the attributes map the short keys V, L and B to the vacuum,
 * leakage and bleed valve values.
 */
using System;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuUserTestStatistics
    {
        [JsonProperty("Date")]
        public DateTime Date { get; set; }

        [JsonProperty("V")]
        public int VacuumMmHg { get; set; }

        [JsonProperty("L")]
        public int LeakageMmHg { get; set; }

        [JsonProperty("B")]
        public int BleedValveMmHg { get; set; }
    }
}
