/*
 * Maps the HighVacuum JSON section: one integer under High_Vacuum_Mins.
 */
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuHighVacuumStatistics
    {
        [JsonProperty(PropertyName = "High_Vacuum_Mins")]
        public int HighVacuumMinutes { get; set; }
    }
}
