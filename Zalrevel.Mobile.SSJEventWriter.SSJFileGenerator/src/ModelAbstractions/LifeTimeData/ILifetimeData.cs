/*
 * Groups the three lifetime statistics objects of the output: CPR counts, battery counts and run
 * time. Each property is interface-typed and names ConcreteConverter with its model class from
 * Models.LifeTime, so Json.NET has a concrete type to build when reading. Each property is also
 * left out when null, so a section that was never set does not appear in the written JSON.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ILifetimeData
    {
        [JsonProperty(PropertyName = "cpr_statistics", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<CprStatistics>))]
        ICprStatistics CprStatistics { get; set; }

        [JsonProperty(PropertyName = "disposable_battery_statistics", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<DisposableBatteryStatistics>))]
        IDisposableBatteryStatistics DisposableBatteryStatistics { get; set; }

        [JsonProperty(PropertyName = "run_time_statistics", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<RunTimeStatistics>))]
        IRunTimeStatistics RunTimeStatistics { get; set; }
    }
}
