/*
 * Collects eleven statistic blocks for a session behind interface-typed properties. They cover
 * compression depth and rate, general compression and ventilation, ventilation volume and rate,
 * pre-ventilations, HpCpr, pauses, hand position and additional performance metrics. Each setter
 * stores the result of a MapAndValidate call whose second type argument names the concrete class;
 * five setters use Map and six use Validate. The Validate targets include
 * VentilationRateStatistics and VentilationVolumeStatistics, which extend RangeValidator and bound
 * their percentages with Range(0,100). Getters return the stored field unchanged.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics
{
    public class Statistics : IStatistics
    {
        /// <summary>
        /// Each field is written only by its own property setter, so it never holds a value that
        /// skipped MapAndValidate.
        /// </summary>
        private IPreVentilationsStatistics _preVentilationsStatistics ;
        private ICompressionDepthStatistics _compressionDepthStatistics ;
        private ICompressionRateStatistics _compressionRateStatistics ;
        private IGeneralCompressionStatistics _generalCompressionStatistics ;
        private IGeneralVentilationStatistics _generalVentilationStatistics ;
        private IVentilationVolumeStatistics _ventilationVolumeStatistics ;
        private IVentilationRateStatistics _ventilationRateStatistics ;
        private IHpCprStatistics _hpCprStatistics ;
        private IGeneralPauseStatistics _generalPauseStatistics ;
        private IHandPositionStatistics _handPositionStatistics ;
        private IAdditionalPerformanceMetrics _additionalPerformanceMetrics ;

        public IPreVentilationsStatistics PreVentilationStatistics
        {
            get => _preVentilationsStatistics;
            // This is one of the five Map setters; the others are general ventilation, HpCpr,
            // general pause and additional performance metrics. Switching a block between Map and
            // Validate changes which MapAndValidate path its value goes through.
            set => _preVentilationsStatistics = MapAndValidate.Map<IPreVentilationsStatistics, PreVentilationsStatistics>(value);
        }

        public ICompressionDepthStatistics CompressionDepthStatistics
        {
            get => _compressionDepthStatistics;
            // This is one of the six Validate setters, along with compression rate, general
            // compression, ventilation volume, ventilation rate and hand position.
            set => _compressionDepthStatistics = MapAndValidate.Validate<ICompressionDepthStatistics, CompressionDepthStatistics>(value);
        }

        public ICompressionRateStatistics CompressionRateStatistics
        {
            get => _compressionRateStatistics;
            set => _compressionRateStatistics = MapAndValidate.Validate<ICompressionRateStatistics, CompressionRateStatistics>(value);
        }

        public IGeneralCompressionStatistics GeneralCompressionStatistics
        {
            get => _generalCompressionStatistics;
            set => _generalCompressionStatistics = MapAndValidate.Validate<IGeneralCompressionStatistics, GeneralCompressionStatistics>(value);
        }

        public IGeneralVentilationStatistics GeneralVentilationStatistics
        {
            get => _generalVentilationStatistics;
            set=> _generalVentilationStatistics = MapAndValidate.Map<IGeneralVentilationStatistics, GeneralVentilationStatistics>(value);
        }

        public IVentilationVolumeStatistics VentilationVolumeStatistics
        {
            get => _ventilationVolumeStatistics;
            // VentilationVolumeStatistics bounds only its three percentages with Range(0,100); its
            // averages and plain volume values carry no bound.
            set => _ventilationVolumeStatistics = MapAndValidate.Validate<IVentilationVolumeStatistics, VentilationVolumeStatistics>(value);
        }

        public IVentilationRateStatistics VentilationRateStatistics
        {
            get => _ventilationRateStatistics;
            set => _ventilationRateStatistics = MapAndValidate.Validate<IVentilationRateStatistics, VentilationRateStatistics>(value);
            
        }

        public IHpCprStatistics HpCprStatistics
        {
            get => _hpCprStatistics;
            set => _hpCprStatistics = MapAndValidate.Map<IHpCprStatistics, HpCprStatistics>(value);
            
        }

        public IGeneralPauseStatistics GeneralPauseStatistics
        {
            get => _generalPauseStatistics;
            set => _generalPauseStatistics = MapAndValidate.Map<IGeneralPauseStatistics, GeneralPauseStatistics>(value);
            
            
        }

        public IHandPositionStatistics HandPositionStatistics
        {
            get => _handPositionStatistics;
            set => _handPositionStatistics = MapAndValidate.Validate<IHandPositionStatistics, HandPositionStatistics>(value);
        }

        public IAdditionalPerformanceMetrics AdditionalPerformanceMetrics
        {
            get => _additionalPerformanceMetrics;
            // The target class comes from the SessionResults namespace imported above, so this
            // block shares its concrete type with session results.
            set => _additionalPerformanceMetrics = MapAndValidate.Map<IAdditionalPerformanceMetrics, AdditionalPerformanceMetrics>(value);
        }
    }
}
