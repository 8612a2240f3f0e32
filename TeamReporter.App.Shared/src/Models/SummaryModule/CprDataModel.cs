/*
 * Groups six statistics objects from the database models: depth, rate and general figures for
 * compressions, and volume, general and rate figures for ventilations. None is initialized here,
 * so all start null.
 */
using TeamReporter.DataBase.Models.Statistic;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class CprDataModel
    {
        #region Public Properties

        public CompressionDepthStatistics CompressionDepthStatistics { get; set; }

        public CompressionRateStatistics CompressionRateStatistics { get; set; }

        public GeneralCompressionStatistics GeneralCompressionStatistics { get; set; }

        public VentilationVolumeStatistics VentilationVolumeStatistics { get; set; }

        public GeneralVentilationStatistics GeneralVentilationStatistics { get; set; }

        public VentilationRateStatistics VentilationRateStatistics { get; set; }

        #endregion
    }
}
