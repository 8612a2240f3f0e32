/*
 * Builds one AutoMapper IMapper that turns objects seen through the model interfaces into the
 * matching concrete model classes, with one registered map for each interface and class pair. The
 * single shared helper is created lazily on the first read of Instance. Its private constructor
 * calls Init, so Mapper is already set before any caller receives the object. Callers then use
 * Mapper.Map with a concrete destination type; for example, an IScore value mapped to Score yields
 * a new Score whose same-named members are copied over.
 */
using AutoMapper;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.LifeTime;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Waves;
using System.Collections.Generic;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.LifeTimeData;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Helper
{
    public class AutoMapperHelper
    {

        /// <summary>
        /// Backing field for the shared helper; it stays null until Instance is first read.
        /// </summary>
        static AutoMapperHelper instance;

        /// <summary>
        /// Private, so code outside the class can only obtain a helper through Instance; running
        /// Init here means Mapper is ready when construction returns.
        /// </summary>
        AutoMapperHelper()
        {
            Init();
        }


        /// <summary>
        /// The first read builds and stores the helper; every later read returns the stored one
        /// without rebuilding the configuration.
        /// </summary>
        public static AutoMapperHelper Instance => instance ?? (instance = new AutoMapperHelper());


        /// <summary>
        /// The setter is public, so any caller can replace the mapper on the shared instance, and
        /// that change affects every other user of Instance.
        /// </summary>
        public IMapper Mapper
        {
            get;
            set;
        }

        /// <summary>
        /// Init is public, so calling it again builds a fresh configuration and replaces Mapper
        /// with a newly created mapper.
        /// </summary>
        public void Init()
        {
            // Each CreateMap call registers a source interface and a destination class. By
            // default, AutoMapper copies members whose names match on both sides, so a property
            // renamed on only one side is no longer copied.
            var config = new MapperConfiguration(cfg =>
              {
                  // Asking Map for a pair that is not registered here fails at run time with a
                  // missing-map error, so each new interface and model pair needs its own
                  // CreateMap line.
                  cfg.CreateMap<IScore, Score>();
                  cfg.CreateMap<ISessionInfo, SessionInfo>();
                  cfg.CreateMap<IAdditionalScoring, AdditionalScoring>();
                  cfg.CreateMap<IAdditionalPerformanceMetrics, AdditionalPerformanceMetrics>();
                  cfg.CreateMap<IStatistics, Statistics>();
                  cfg.CreateMap<ICompressionDepthStatistics, CompressionDepthStatistics>();
                  cfg.CreateMap<ICompressionRateStatistics, CompressionRateStatistics>();
                  cfg.CreateMap<IGeneralCompressionStatistics, GeneralCompressionStatistics>();
                  cfg.CreateMap<IGeneralVentilationStatistics, GeneralVentilationStatistics>();
                  cfg.CreateMap<IGeneralPauseStatistics, GeneralPauseStatistics>();
                  cfg.CreateMap<IHandPositionStatistics, HandPositionStatistics>();
                  cfg.CreateMap<IHpCprStatistics, HpCprStatistics>();
                  cfg.CreateMap<IPreVentilationsStatistics, PreVentilationsStatistics>();
                  cfg.CreateMap<ICprStatistics, CprStatistics>();
                  cfg.CreateMap<IDisposableBatteryStatistics, DisposableBatteryStatistics>();
                  cfg.CreateMap<IRunTimeStatistics, RunTimeStatistics>();
                  cfg.CreateMap<ILifetimeData, LifeTimeData>();
                  cfg.CreateMap<IManikinInfo, ManikinInfo>();
                  cfg.CreateMap<IHardwareCanInfo, HardwareCanInfo>();
                  cfg.CreateMap<IGuidelines, Guidelines>();
                  cfg.CreateMap<ICompressionCountGuideline, CompressionCountGuideline>();
                  cfg.CreateMap<ICompressionDepthGuideline, CompressionDepthGuideline>();
                  cfg.CreateMap<ICompressionDetectionGuideline, CompressionDetectionGuideline>();
                  cfg.CreateMap<ICompressionInactivityGuideline, CompressionInactivityGuideline>();
                  cfg.CreateMap<ICompressionRateGuideline, CompressionRateGuideline>();
                  cfg.CreateMap<ICompressionReleaseGuideline, CompressionReleaseGuideline>();
                  cfg.CreateMap<IGuidelinesDescription, GuidelinesDescription>();
                  cfg.CreateMap<IPreVentilationGuideline, PreVentilationGuideline>();
                  cfg.CreateMap<IVentilationCountGuideline, VentilationCountGuideline>();
                  cfg.CreateMap<IVentilationInflationTimeGuideline, VentilationInflationTimeGuideline>();
                  cfg.CreateMap<IVentilationRateGuideline, VentilationRateGuideline>();
                  cfg.CreateMap<IVentilationVolumeGuideline, VentilationVolumeGuideline>();
                  cfg.CreateMap<IVentilationRateStatistics, VentilationRateStatistics>();
                  cfg.CreateMap<IVentilationVolumeStatistics, VentilationVolumeStatistics>();
                  cfg.CreateMap<IEvents, Events>();
                  cfg.CreateMap<ICompressionEvent, CompressionEvent>();
                  cfg.CreateMap<ICustomEvent, CustomEvent>();
                  cfg.CreateMap<IInactivityEvent, InactivityEvent>();
                  cfg.CreateMap<IShockEvent, ShockEvent>();
                  cfg.CreateMap<IVentilationEvent, VentilationEvent>();
                  cfg.CreateMap<IWave, Wave>();
                  cfg.CreateMap<IWavePoint, WavePoint>();
              });

            // CreateMapper turns the finished configuration into the IMapper used by Map calls;
            // the configuration object itself is local and is not kept after Init returns.
            Mapper = config.CreateMapper();
        }
    }
}
