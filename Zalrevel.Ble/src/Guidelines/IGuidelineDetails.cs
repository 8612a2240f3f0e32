/*
 * Read-only set of CPR guideline values, grouped as compression depth, release, rate, inactivity,
 * count and hand position, then ventilation volume, rate, inflation time, count, inactivity and
 * pre-ventilation. Consumers only read these values; an implementation changes them internally and
 * reports the changes through PropertyChanged.
 */
using System.ComponentModel;
using Zalrevel.Ble.ServiceDefinitions;

namespace Zalrevel.Ble.Guidelines
{
    /// <summary>
    /// Extends INotifyPropertyChanged, so every implementation must expose the PropertyChanged
    /// event.
    /// </summary>
    public interface IGuidelineDetails : INotifyPropertyChanged
    {
        //# compression-depth-guideline

        byte CompressionDepthGuideline_LowerLimit { get; }

        /// <summary>
        /// A byte like its lower limit, so 0 to 255; nothing here enforces that the lower limit
        /// stays at or below the upper.
        /// </summary>
        byte CompressionDepthGuideline_UpperLimit { get; }

        bool CompressionDepthGuideline_DisableScorePenaltyOnToDeep { get; }

        bool CompressionDepthGuideline_UseRelativeDepth { get; }

        //# compression-release-guideline

        byte CompressionReleaseGuideline_AcceptableReleaseDepth { get; }

        /// <summary>
        /// A ushort where the release depth is a byte, so force may exceed 255.
        /// </summary>
        ushort CompressionReleaseGuideline_AcceptableReleaseForce { get; }

        //# compression-rate-guideline

        byte CompressionRateGuideline_UpperLimit { get; }

        byte CompressionRateGuideline_LowerLimit { get; }

        //# compression-inactivity-guideline

        byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr { get; }

        /// <summary>
        /// Percentages are held in bytes; nothing here caps them at 100.
        /// </summary>
        byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr { get; }

        byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly { get; }

        byte CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds { get; }

        byte CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds { get; }
        
        byte CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds { get; }

        /// <summary>
        /// Last of the four timeouts, all in whole seconds and at most 255. No order between the
        /// warning and alert levels is enforced here.
        /// </summary>
        byte CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds { get; }

        //# compression-count-guideline

        byte CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr { get; }

        byte CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr { get; }

        /// <summary>
        /// A ushort, where the per-cycle counts are bytes, so this minimum may exceed 255.
        /// </summary>
        ushort CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly { get; }

        //# compression-hand-position-guideline

        bool CompressionHandPosition { get; }

        //# ventilation-volume-guideline

        ushort VentilationVolumeGuideline_MinVentilationVolumeInMl { get; }

        /// <summary>
        /// Millilitre volumes up to 65535; the min and max are not cross-checked here.
        /// </summary>
        ushort VentilationVolumeGuideline_MaxVentilationVolumeInMl { get; }

        //# ventilation-rate-guideline

        byte VentilationRateGuideline_LowerLimit { get; }

        byte VentilationRateGuideline_UpperLimit { get; }

        //# ventilation-inflation-time-guideline

        ushort VentilationInflationTimeGuideline_LowerLimit { get; }

        ushort VentilationInflationTimeGuideline_UpperLimit { get; }

        //# ventilation-count-guideline

        byte VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr { get; }

        byte VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr { get; }

        ushort VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly { get; }

        //#pre-ventilation-guideline
        byte VentilationInactivity { get; }

        /// <summary>
        /// The only member typed by a ServiceDefinitions type rather than a number or bool.
        /// </summary>
        PreVentilationsUsageCommand PreVentilationGuideline_PreVentilationUsage { get; }

        byte PreVentilationGuideline_MinimumNumber { get; }

        byte PreVentilationGuideline_MaximumNumber { get; }
    }
}
