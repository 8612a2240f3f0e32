/*
 * Groups three lifetime statistic blocks, for CPR, disposable batteries and run time, behind
 * interface-typed properties. Each setter stores what MapAndValidate.Map returns for the assigned
 * value, with the matching concrete class as the second type argument. Each getter returns the
 * stored field as it is.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime
{
    public class LifeTimeData : ILifetimeData
    {
        /// <summary>
        /// These fields are written only through the property setters below, so each always holds a
        /// result of Map.
        /// </summary>
        private ICprStatistics _cprStatistics;
        private IDisposableBatteryStatistics _disposableBatteryStatistics;
        private IRunTimeStatistics _runTimeStatistics;

        public ICprStatistics CprStatistics
        {
            get => _cprStatistics;
            set => _cprStatistics = MapAndValidate.Map<ICprStatistics, CprStatistics>(value);
        }

        public IDisposableBatteryStatistics DisposableBatteryStatistics
        {
            get => _disposableBatteryStatistics;
            set => _disposableBatteryStatistics = MapAndValidate.Map<IDisposableBatteryStatistics, DisposableBatteryStatistics>(value);
        }

        public IRunTimeStatistics RunTimeStatistics
        {
            get => _runTimeStatistics;
            set => _runTimeStatistics = MapAndValidate.Map<IRunTimeStatistics, RunTimeStatistics>(value);
        }
    }
}
