/*
 * Holds nullable counts of battery changes and of critical battery levels; LifeTimeData maps its
 * incoming value into this type.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime
{
    public class DisposableBatteryStatistics : IDisposableBatteryStatistics
    {
        public int? BatteryChangeCounter { get; set; }
        public int? CriticalBatteryLevelCounter { get; set; }
    }
}
