/*
 * Reads the device statistics characteristic, a UTF-8 JSON document with Battery, HighVacuum,
 * Counters, Runtime, Temperature, UserTest and DeviceStatus sections. FromByteArray deserializes
 * it into a private struct whose attribute keys match those sections. It then copies each section
 * onto the public properties, which hold the nested statistic types. Lists keep the order of the
 * JSON arrays.
 */
using System.Collections.Generic;
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuDeviceStatistics : IPredefinedReadableCharacteristicObject
    {
        public LsuOperationCodeParameters OperationCodeParametersId;

        public LsuBatteryStatistics LsuBatteryStatistics { get; set; }

        public LsuHighVacuumStatistics VacuumStatistics { get; set; }

        public LsuCounters MiscLsuCounters { get; set; }

        public List<LsuRuntimeStatistics> RuntimeStatistics { get; set; }

        public List<LsuTemperatureStatistics> TemperatureStatistics { get; set; }

        public List<LsuUserTestStatistics> UserTestStatistics { get; set; }

        public List<LsuDeviceStatusStatistics> DeviceStatusStatistics { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // Null or empty input returns early and keeps any sections read before.
            if (byteArray is null || !byteArray.Any()) return;

            var jsonString = byteArray.ToUtf8String();
            // A section absent from the JSON leaves its struct member null, and that null is
            // copied to the public property. Malformed JSON throws from JsonConvert out of this
            // method.
            var statistics = JsonConvert.DeserializeObject<StatisticsStruct>(jsonString);

            LsuBatteryStatistics = statistics.LsuBatteryStatistics;
            VacuumStatistics = statistics.VacuumStatistics;
            MiscLsuCounters = statistics.MiscLsuCounters;
            RuntimeStatistics = statistics.RuntimeStatistics;
            TemperatureStatistics = statistics.TemperatureStatistics;
            UserTestStatistics = statistics.UserTestStatistics;
            DeviceStatusStatistics = statistics.DeviceStatusStatistics;
        }

        /// <summary>
        /// Newtonsoft.Json sets these non-public members only because each carries a JsonProperty
        /// attribute. The keys here are the top-level section names, and the nested types map their
        /// own fields.
        /// </summary>
        private struct StatisticsStruct
        {
            [JsonProperty(PropertyName = "Battery")]
            internal LsuBatteryStatistics LsuBatteryStatistics { get; private set; }

            [JsonProperty(PropertyName = "HighVacuum")]
            internal LsuHighVacuumStatistics VacuumStatistics { get; private set; }

            [JsonProperty(PropertyName = "Counters")]
            internal LsuCounters MiscLsuCounters { get; set; }

            [JsonProperty(PropertyName = "Runtime")]
            internal List<LsuRuntimeStatistics> RuntimeStatistics { get; private set; }

            [JsonProperty(PropertyName = "Temperature")]
            internal List<LsuTemperatureStatistics> TemperatureStatistics { get; private set; }

            [JsonProperty(PropertyName = "UserTest")]
            internal List<LsuUserTestStatistics> UserTestStatistics { get; private set; }
            
            [JsonProperty(PropertyName = "DeviceStatus")]
            internal List<LsuDeviceStatusStatistics> DeviceStatusStatistics { get; private set; }
        }
    }
}
