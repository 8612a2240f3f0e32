/*
 * Holds nullable minutes of runtime on batteries and on an adapter, plus a power-on count, for
 * LifeTimeData's RunTimeStatistics.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime
{
    public class RunTimeStatistics : IRunTimeStatistics
    {
        public int? RuntimeBatteriesMinutes { get; set; }
        public int? RuntimeAdapterMinutes { get; set; }
        public int? PowerOnCounter { get; set; }
    }
}
