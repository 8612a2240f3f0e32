/*
 * Holds one complete set of CPR guideline values as 32 flat bindable properties: compression
 * depth, release, rate, inactivity, count and hand position, plus ventilation volume, rate,
 * inflation time, count, inactivity and pre-ventilation. Code in the same assembly fills it by
 * assigning grouped guideline records to the write-only internal properties. Each of those unpacks
 * its record into the matching flat properties through their restricted setters, which store
 * values with SetValue from the BindableObject base. The record setters touch disjoint properties,
 * so they can be applied in any order and some can be skipped. ToCustomGuidelineDetails later
 * reads the current flat values back out into a new CustomGuidelineDetails.
 */
using Zalrevel.Helpers;
using System.Runtime.CompilerServices;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;

namespace Zalrevel.Ble.Guidelines
{   
    /// <summary>
    /// Outside code can read every value but cannot change any, because the setters are private or
    /// internal. State changes only through the record setters below or the two internal flat
    /// setters.
    /// </summary>
    public class GuidelineDetails : BindableObject, IGuidelineDetails
    {
        /// <summary>
        /// Builds a new CustomGuidelineDetails from whatever the 32 flat properties hold at call
        /// time. That includes CompressionHandPosition and VentilationInactivity, which no record
        /// setter fills. The byte, ushort and bool values are copied by value, so later changes to
        /// this object do not reach a result already returned.
        /// </summary>
        public CustomGuidelineDetails ToCustomGuidelineDetails()
        {
            // Every flat property must appear in this initializer. A property added to the class
            // but left out here is silently left at its default in the copy.
            return new CustomGuidelineDetails
            {
                // Compression depth
                CompressionDepthGuideline_LowerLimit = CompressionDepthGuideline_LowerLimit,
                CompressionDepthGuideline_UpperLimit = CompressionDepthGuideline_UpperLimit,
                CompressionDepthGuideline_DisableScorePenaltyOnToDeep = CompressionDepthGuideline_DisableScorePenaltyOnToDeep,
                CompressionDepthGuideline_UseRelativeDepth = CompressionDepthGuideline_UseRelativeDepth,

                // Compression release
                CompressionReleaseGuideline_AcceptableReleaseDepth = CompressionReleaseGuideline_AcceptableReleaseDepth,
                CompressionReleaseGuideline_AcceptableReleaseForce = CompressionReleaseGuideline_AcceptableReleaseForce,

                // Compression rate
                CompressionRateGuideline_UpperLimit = CompressionRateGuideline_UpperLimit,
                CompressionRateGuideline_LowerLimit = CompressionRateGuideline_LowerLimit,
                
                // Compression flow time and feedback
                CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr = CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr,
                CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr = CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr,
                CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly = CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly,
                CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds = CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds,
                CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds = CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds,
                CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds = CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds,
                CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds = CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds,

                // Compression counts
                CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr = CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr,
                CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr = CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr,
                CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly = CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly,

                CompressionHandPosition = CompressionHandPosition,

                // Ventilation volume
                VentilationVolumeGuideline_MinVentilationVolumeInMl = VentilationVolumeGuideline_MinVentilationVolumeInMl,
                VentilationVolumeGuideline_MaxVentilationVolumeInMl = VentilationVolumeGuideline_MaxVentilationVolumeInMl,
                
                // Ventilation rate
                VentilationRateGuideline_LowerLimit = VentilationRateGuideline_LowerLimit,
                VentilationRateGuideline_UpperLimit = VentilationRateGuideline_UpperLimit,
                
                // Ventilation flow time
                VentilationInflationTimeGuideline_LowerLimit = VentilationInflationTimeGuideline_LowerLimit,
                VentilationInflationTimeGuideline_UpperLimit = VentilationInflationTimeGuideline_UpperLimit,
                // Ventilation count
                VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr = VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr,
                VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr = VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr,
                VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly = VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly,

                VentilationInactivity = VentilationInactivity,

                // Pre-Ventilations
                PreVentilationGuideline_PreVentilationUsage = PreVentilationGuideline_PreVentilationUsage,
                PreVentilationGuideline_MinimumNumber = PreVentilationGuideline_MinimumNumber,
                PreVentilationGuideline_MaximumNumber = PreVentilationGuideline_MaximumNumber,
            };
        }
        
        /// <summary>
        /// Write-only and internal, so the grouped record is only a way in. The record itself is
        /// not kept, and reading these values back goes through the flat properties below.
        /// </summary>
        internal CompressionDepthGuideline CompressionDepthGuideline
        {
            set
            {
                // A null record means nothing is received for this group. Returning here keeps the
                // four depth values from any earlier assignment instead of clearing them, so a
                // partial update leaves other groups untouched.
                if (value == null)
                    return;

                // Each assignment is a separate SetValue call, so the four fields change one after
                // another rather than as a unit. For example, a record with LowerLimit 50 and
                // UpperLimit 60 stores 50 and then 60.
                CompressionDepthGuideline_LowerLimit = value.LowerLimit;
                CompressionDepthGuideline_UpperLimit = value.UpperLimit;
                CompressionDepthGuideline_DisableScorePenaltyOnToDeep = value.DisableScorePenaltyOnToDeep;
                CompressionDepthGuideline_UseRelativeDepth = value.UseRelativeDepth;
            }
        }

        /// <summary>
        /// Copies both release thresholds. Depth fits in a byte (0 to 255) while force is a ushort
        /// (0 to 65535), matching the types of the flat properties.
        /// </summary>
        internal CompressionReleaseGuideline CompressionReleaseGuideline
        {
            set
            {
                // A null record leaves both release values at whatever they held before.
                if (value == null)
                    return;

                CompressionReleaseGuideline_AcceptableReleaseDepth = value.AcceptableReleaseDepth;
                CompressionReleaseGuideline_AcceptableReleaseForce = value.AcceptableReleaseForce;
            }
        }

        /// <summary>
        /// Copies the upper limit before the lower one. Since no setter validates, the order has no
        /// effect on the stored result.
        /// </summary>
        internal CompressionRateGuideline CompressionRateGuideline
        {
            set
            {
                if (value == null)
                    return;

                // Values are stored as given. Any relation between the lower and upper limits is
                // left to whatever built the record.
                CompressionRateGuideline_UpperLimit = value.UpperLimit;
                CompressionRateGuideline_LowerLimit = value.LowerLimit;
            }
        }

        /// <summary>
        /// Unpacks seven values: three minimum flow-time percentages, one per CPR mode, and four
        /// feedback timeouts from warning up to high alert. All are bytes, so each timeout is
        /// capped at 255 seconds.
        /// </summary>
        internal CompressionInactivityGuideline CompressionInactivityGuideline
        {
            set
            {
                // A null record keeps all seven inactivity values from the previous assignment.
                if (value == null)
                    return;

                CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr = value.MinimumAcceptedFlowTimePercentageForSingleRescuerCpr;
                CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr = value.MinimumAcceptedFlowTimePercentageForTwoRescuerCpr;
                CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly = value.MinimumAcceptedFlowTimePercentageForCompressionsOnly;
                CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds = value.WarningFeedbackTimeoutInSeconds;
                CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds = value.MinorAlertFeedbackTimeoutInSeconds;
                CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds = value.ModerateAlertFeedbackTimeoutInSeconds;
                CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds = value.HighAlertFeedbackTimeoutInSeconds;
            }
        }

        /// <summary>
        /// Per-cycle counts for single- and two-rescuer CPR are bytes. The compressions-only
        /// minimum is a ushort, so only that one can exceed 255.
        /// </summary>
        internal CompressionCountGuideline CompressionCountGuideline
        {
            set
            {
                // A null record leaves all three count values unchanged.
                if (value == null)
                    return;

                CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr = value.NumberOfCompressionsPerCycleForSingleRescuerCpr;
                CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr = value.NumberOfCompressionsPerCycleForTwoRescuerCpr;
                CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly = value.MinimumNumberOfCompressionsPerCycleForCompressionsOnly;
            }
        }

        /// <summary>
        /// Volumes are ushort millilitres, so each bound can hold 0 to 65535.
        /// </summary>
        internal VentilationVolumeGuideline VentilationVolumeGuideline 
        {
            set
            {
                // A null record keeps both volume bounds as they were.
                if (value == null)
                    return;

                VentilationVolumeGuideline_MinVentilationVolumeInMl = value.MinVentilationVolumeInMl;
                VentilationVolumeGuideline_MaxVentilationVolumeInMl = value.MaxVentilationVolumeInMl;
            }
        }

        /// <summary>
        /// Copies lower then upper, both as bytes, with no cross-check between them.
        /// </summary>
        internal VentilationRateGuideline VentilationRateGuideline
        {
            set
            {
                // A null record leaves both ventilation-rate limits unchanged.
                if (value == null)
                    return;

                VentilationRateGuideline_LowerLimit = value.LowerLimit;
                VentilationRateGuideline_UpperLimit = value.UpperLimit;
            }
        }

        /// <summary>
        /// Both inflation-time limits are ushort, unlike the byte-sized rate limits. The unit is
        /// not fixed by this code.
        /// </summary>
        internal VentilationInflationTimeGuideline VentilationInflationTimeGuideline
        {
            set
            {
                // A null record keeps both inflation-time limits from before.
                if (value == null)
                    return;

                VentilationInflationTimeGuideline_LowerLimit = value.LowerLimit;
                VentilationInflationTimeGuideline_UpperLimit = value.UpperLimit;
            }
        }

        /// <summary>
        /// Mirrors the compression count group. The two per-cycle counts are bytes, and the
        /// ventilations-only minimum is a ushort.
        /// </summary>
        internal VentilationCountGuideline VentilationCountGuideline
        {
            set
            {
                // A null record leaves the three ventilation counts untouched.
                if (value == null)
                    return;

                VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr = value.NumberOfVentilationsPerCycleForSingleRescuerCpr;
                VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr = value.NumberOfVentilationsPerCycleForTwoRescuerCpr;
                VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly = value.MinimumNumberOfVentilationsForVentilationsOnly;
            }
        }
        
        /// <summary>
        /// Copies the usage setting together with its minimum and maximum counts, both bytes. The
        /// two counts are stored independently of the usage value.
        /// </summary>
        internal PreVentilationGuideline PreVentilationGuideline
        {
            set
            {
                // A null record keeps the previous usage and both counts.
                if (value == null)
                    return;
                
                PreVentilationGuideline_PreVentilationUsage = value.PreVentilationUsage;
                PreVentilationGuideline_MinimumNumber = value.MinimumNumber;
                PreVentilationGuideline_MaximumNumber = value.MaximumNumber;
            }
        }

        // CompressionDepth guidelines

        public byte CompressionDepthGuideline_LowerLimit
        {
            // This and every flat getter read through GetValue of the base class. The private
            // setters mean only the record setters above can change them.
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionDepthGuideline_UpperLimit
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public bool CompressionDepthGuideline_DisableScorePenaltyOnToDeep
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }
        public bool CompressionDepthGuideline_UseRelativeDepth
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        // CompressionRelease guidelines

        public byte CompressionReleaseGuideline_AcceptableReleaseDepth
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        /// <summary>
        /// The only ushort in the release group, giving force a wider range than the byte-sized
        /// release depth.
        /// </summary>
        public ushort CompressionReleaseGuideline_AcceptableReleaseForce
        {
            get => GetValue<ushort>();
            private set => SetValue(value);
        }

        // CompressionRate  guidelines

        public byte CompressionRateGuideline_UpperLimit
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionRateGuideline_LowerLimit
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }

        // CompressionFlowTime guidelines.

        public byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr
        {
            // A byte holds 0 to 255. Nothing here limits a percentage to 100.
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds
        {
            // The four timeouts share the byte type, so none can exceed 255 seconds.
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }

        // Compression Count guidelines.

        public byte CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        /// <summary>
        /// Declared ushort, while the two per-cycle counts above it are bytes.
        /// </summary>
        public ushort CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly
        {
            get => GetValue<ushort>();
            private set => SetValue(value);
        }
        
        /// <summary>
        /// Identifies the region on the chest where the hands are positioned.
        /// </summary>
        public bool CompressionHandPosition
        {
            get => GetValue<bool>();
            // Internal rather than private, because no record setter fills this value. Code
            // elsewhere in the assembly assigns it directly.
            internal set => SetValue(value);
        }

        // Ventilation Volume guidelines.

        public ushort VentilationVolumeGuideline_MinVentilationVolumeInMl
        {
            // The minimum and maximum volumes are kept as two independent ushort values.
            get => GetValue<ushort>();
            private set => SetValue(value);
        }
        public ushort VentilationVolumeGuideline_MaxVentilationVolumeInMl
        {
            get => GetValue<ushort>();
            private set => SetValue(value);
        }

        // Ventilation Rate guidelines.

        public byte VentilationRateGuideline_LowerLimit
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte VentilationRateGuideline_UpperLimit
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }

        // Ventilation FlowTime guidelines.

        public ushort VentilationInflationTimeGuideline_LowerLimit
        {
            // Inflation-time limits use ushort and are filled only by
            // VentilationInflationTimeGuideline.
            get => GetValue<ushort>();
            private set => SetValue(value);
        }
        public ushort VentilationInflationTimeGuideline_UpperLimit
        {
            get => GetValue<ushort>();
            private set => SetValue(value);
        }

        // Ventilation Count guidelines.

        public byte VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr
        {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        /// <summary>
        /// Wider than the per-cycle ventilation counts, matching the type used for the
        /// compressions-only minimum.
        /// </summary>
        public ushort VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly
        {
            get => GetValue<ushort>();
            private set => SetValue(value);
        }
        
        public byte VentilationInactivity
        {
            get => GetValue<byte>();
            // Internal for the same reason as CompressionHandPosition: it is set directly rather
            // than through a grouped record.
            internal set => SetValue(value);
        }

        // Pre-ventilations guidelines.
        public PreVentilationsUsageCommand PreVentilationGuideline_PreVentilationUsage {
            // Stored as a PreVentilationsUsageCommand, the same type the record supplies, so no
            // conversion happens on the way in or out.
            get => GetValue<PreVentilationsUsageCommand>();
            private set => SetValue(value);
        }
        public byte PreVentilationGuideline_MinimumNumber {
            // The minimum and maximum pre-ventilation counts are separate bytes, set together only
            // by PreVentilationGuideline.
            get => GetValue<byte>();
            private set => SetValue(value);
        }
        public byte PreVentilationGuideline_MaximumNumber {
            get => GetValue<byte>();
            private set => SetValue(value);
        }
    }
}
