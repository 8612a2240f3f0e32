/*
 * Maps the device's JSON counters object of thirteen integer event and usage tallies onto
 * properties. Newtonsoft.Json binds each property by the key in its attribute, not by the property
 * name, so changing a key changes what is read. A key absent from the JSON leaves its property at
 * 0.
 */
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuCounters
    {
        [JsonProperty(PropertyName = "NumAutoPowerOffsVac")]
        public int NumberOfAutoPowerOffsVac { get; set; }

        [JsonProperty(PropertyName = "NumAutoPowerOffsBatt")]
        public int NumberOfAutoPowerOffBatt { get; set; }

        [JsonProperty(PropertyName = "NumBattLows")]
        public int NumberOfBatteryLows { get; set; }

        [JsonProperty(PropertyName = "NumUserTests")]
        public int NumberOfUserTests { get; set; }

        /// <summary>
        /// Binding is by key: this property receives the value sent as NumUsesThisWeek. The next
        /// two properties likewise take the ThisMonth and ThisYear keys.
        /// </summary>
        [JsonProperty(PropertyName = "NumUsesThisWeek")]
        public int NumberOfUsesLastWeek { get; set; }

        [JsonProperty(PropertyName = "NumUsesThisMonth")]
        public int NumberOfUsesLastMonth { get; set; }

        [JsonProperty(PropertyName = "NumUsesThisYear")]
        public int NumberOfUsesLastYear { get; set; }

        [JsonProperty(PropertyName = "NumUserTestsOK")]
        public int NumberOfOkUserTest { get; set; }

        [JsonProperty(PropertyName = "NumVacBuildErr")]
        public int NumberOfVacuumBuildErrors { get; set; }

        [JsonProperty(PropertyName = "NumVacLeakErr")]
        public int NumberOfVacuumLeakErrors { get; set; }

        [JsonProperty(PropertyName = "NumBleedValveErr")]
        public int NumberOfBleedValveErrors { get; set; }

        [JsonProperty(PropertyName = "NumHwFail")]
        public int NumberOfHardwareFailures { get; set; }

        [JsonProperty(PropertyName = "NumUsesTotal")]
        public int NumberOfTotalUses { get; set; }
    }
}
