/*
 * Keeps an editable set of CPR guideline values as flat, individually settable properties, each
 * backed by BindableObject's GetValue/SetValue with a hard-coded default passed to the getter. Ten
 * internal properties group these flat values into the guideline objects used elsewhere. Each
 * group getter builds a fresh object from the current flat values, and each group setter copies
 * every field of the given object back into the flat properties. CompressionHandPosition and
 * VentilationInactivity belong to no group, so no grouped property reads or writes them.
 */
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Guidelines
{
    /// <summary>
    /// The grouped properties are internal while the flat ones are public, so code outside the
    /// assembly reads and writes the values one field at a time.
    /// </summary>
    public class CustomGuidelineDetails : BindableObject, IGuidelineDetails
    {
        internal CompressionDepthGuideline CompressionDepthGuideline
        {
            // A new object is built on every read, so changing a field of the returned value
            // leaves this instance unchanged; to apply an edit, change the copy and assign it back
            // through the setter. With defaults the result is LowerLimit 50, UpperLimit 60,
            // DisableScorePenaltyOnToDeep true, UseRelativeDepth false.
            get => new CompressionDepthGuideline
            {
                LowerLimit = this.CompressionDepthGuideline_LowerLimit,
                UpperLimit = this.CompressionDepthGuideline_UpperLimit,
                DisableScorePenaltyOnToDeep = this.CompressionDepthGuideline_DisableScorePenaltyOnToDeep,
                UseRelativeDepth = this.CompressionDepthGuideline_UseRelativeDepth,
            };
            set
            {
                // Fields are copied in the listed order through separate SetValue calls; the
                // limits are taken as given, with no check here that LowerLimit is not above
                // UpperLimit.
                this.CompressionDepthGuideline_LowerLimit = value.LowerLimit;
                this.CompressionDepthGuideline_UpperLimit = value.UpperLimit;
                this.CompressionDepthGuideline_DisableScorePenaltyOnToDeep = value.DisableScorePenaltyOnToDeep;
                this.CompressionDepthGuideline_UseRelativeDepth = value.UseRelativeDepth;
            }
        }

        internal CompressionReleaseGuideline CompressionReleaseGuideline
        {
            // Built fresh on each read from the two flat release values; with defaults,
            // AcceptableReleaseDepth is 5 and AcceptableReleaseForce is 2500.
            get => new CompressionReleaseGuideline
            {
                AcceptableReleaseDepth = this.CompressionReleaseGuideline_AcceptableReleaseDepth,
                AcceptableReleaseForce = this.CompressionReleaseGuideline_AcceptableReleaseForce
            };
            set
            {
                // Both values are overwritten together, so a partial change needs a read of the
                // current group, the edit, then an assignment of the whole group back.
                this.CompressionReleaseGuideline_AcceptableReleaseDepth = value.AcceptableReleaseDepth;
                this.CompressionReleaseGuideline_AcceptableReleaseForce= value.AcceptableReleaseForce;
            }
        }

        internal CompressionRateGuideline CompressionRateGuideline
        {
            // With defaults the range is LowerLimit 100 to UpperLimit 120.
            get => new CompressionRateGuideline
            {
                UpperLimit = this.CompressionRateGuideline_UpperLimit,
                LowerLimit = this.CompressionRateGuideline_LowerLimit,
            };
            set
            {
                // Limits are copied unchanged; as bytes each stays within 0 to 255, and nothing
                // here orders them.
                this.CompressionRateGuideline_UpperLimit = value.UpperLimit;
                this.CompressionRateGuideline_LowerLimit = value.LowerLimit;
            }
        }

        internal CompressionInactivityGuideline CompressionInactivityGuideline
        {
            // Packs seven values: three flow-time percentages, defaults 70, 80 and 100, and four
            // feedback timeouts, defaults 3, 10, 15 and 20 seconds.
            get => new CompressionInactivityGuideline
            {
                MinimumAcceptedFlowTimePercentageForSingleRescuerCpr = this.CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr,
                MinimumAcceptedFlowTimePercentageForTwoRescuerCpr = this.CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr,
                MinimumAcceptedFlowTimePercentageForCompressionsOnly = this.CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly,
                WarningFeedbackTimeoutInSeconds = this.CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds,
                MinorAlertFeedbackTimeoutInSeconds = this.CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds,
                ModerateAlertFeedbackTimeoutInSeconds = this.CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds,
                HighAlertFeedbackTimeoutInSeconds = this.CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds,
            };
            set
            {
                // Each of the seven fields is copied without range checks; the percentages are
                // bytes, so values above 100, up to 255, can be stored here.
                this.CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr = value.MinimumAcceptedFlowTimePercentageForSingleRescuerCpr;
                this.CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr = value.MinimumAcceptedFlowTimePercentageForTwoRescuerCpr;
                this.CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly = value.MinimumAcceptedFlowTimePercentageForCompressionsOnly;
                this.CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds = value.WarningFeedbackTimeoutInSeconds;
                this.CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds = value.MinorAlertFeedbackTimeoutInSeconds;
                this.CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds = value.ModerateAlertFeedbackTimeoutInSeconds;
                this.CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds = value.HighAlertFeedbackTimeoutInSeconds;
            }
        }

        internal CompressionCountGuideline CompressionCountGuideline
        {
            // With defaults, both single- and two-rescuer CPR get 30 compressions per cycle and
            // the compressions-only minimum is 0.
            get => new CompressionCountGuideline
            {
                NumberOfCompressionsPerCycleForSingleRescuerCpr = this.CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr,
                NumberOfCompressionsPerCycleForTwoRescuerCpr = this.CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr,
                MinimumNumberOfCompressionsPerCycleForCompressionsOnly = this.CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly,
            };
            set
            {
                // The compressions-only minimum is a ushort, unlike the byte per-cycle counts, so
                // it can hold values up to 65535 where the counts stop at 255.
                this.CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr = value.NumberOfCompressionsPerCycleForSingleRescuerCpr;
                this.CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr = value.NumberOfCompressionsPerCycleForTwoRescuerCpr;
                this.CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly = value.MinimumNumberOfCompressionsPerCycleForCompressionsOnly;
            }
        }

        internal VentilationVolumeGuideline VentilationVolumeGuideline
        {
            // With defaults the volume range is 400 to 700 ml.
            get => new VentilationVolumeGuideline
            {
                MinVentilationVolumeInMl = this.VentilationVolumeGuideline_MinVentilationVolumeInMl,
                MaxVentilationVolumeInMl = this.VentilationVolumeGuideline_MaxVentilationVolumeInMl,
            };
            set
            {
                // Minimum and maximum are copied as given; nothing here keeps the minimum below
                // the maximum.
                this.VentilationVolumeGuideline_MinVentilationVolumeInMl = value.MinVentilationVolumeInMl;
                this.VentilationVolumeGuideline_MaxVentilationVolumeInMl = value.MaxVentilationVolumeInMl;
            }
        }

        internal VentilationRateGuideline VentilationRateGuideline
        {
            // With defaults the ventilation rate range is LowerLimit 8 to UpperLimit 12.
            get => new VentilationRateGuideline
            {
                LowerLimit = this.VentilationRateGuideline_LowerLimit,
                UpperLimit = this.VentilationRateGuideline_UpperLimit,
            };
            set
            {
                this.VentilationRateGuideline_LowerLimit = value.LowerLimit;
                this.VentilationRateGuideline_UpperLimit = value.UpperLimit;
            }
        }

        internal VentilationInflationTimeGuideline VentilationInflationTimeGuideline
        {
            // Inflation time limits are ushorts, defaulting to 500 and 1500, both too large for
            // the byte type used by the rate limits.
            get => new VentilationInflationTimeGuideline
            {
                LowerLimit = this.VentilationInflationTimeGuideline_LowerLimit,
                UpperLimit = this.VentilationInflationTimeGuideline_UpperLimit,
            };
            set
            {
                this.VentilationInflationTimeGuideline_LowerLimit = value.LowerLimit;
                this.VentilationInflationTimeGuideline_UpperLimit = value.UpperLimit;
            }
        }

        internal VentilationCountGuideline VentilationCountGuideline
        {
            // With defaults, both rescuer modes get 2 ventilations per cycle and the
            // ventilations-only minimum is 0.
            get => new VentilationCountGuideline
            {
                NumberOfVentilationsPerCycleForSingleRescuerCpr = this.VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr,
                NumberOfVentilationsPerCycleForTwoRescuerCpr = this.VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr,
                MinimumNumberOfVentilationsForVentilationsOnly = this.VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly,
            };
            set
            {
                this.VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr = value.NumberOfVentilationsPerCycleForSingleRescuerCpr;
                this.VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr = value.NumberOfVentilationsPerCycleForTwoRescuerCpr;
                this.VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly = value.MinimumNumberOfVentilationsForVentilationsOnly;
            }
        }

        internal PreVentilationGuideline PreVentilationGuideline
        {
            // With defaults, usage is PreVentilationsUsageCommand.No and minimum and maximum are
            // both 5, so the default range allows exactly five.
            get => new PreVentilationGuideline
            {
                PreVentilationUsage = this.PreVentilationGuideline_PreVentilationUsage,
                MinimumNumber = this.PreVentilationGuideline_MinimumNumber,
                MaximumNumber = this.PreVentilationGuideline_MaximumNumber,
            };
            set
            {
                // Usage and both counts are written together; the counts are stored even when
                // usage is No.
                this.PreVentilationGuideline_PreVentilationUsage = value.PreVentilationUsage;
                this.PreVentilationGuideline_MinimumNumber = value.MinimumNumber;
                this.PreVentilationGuideline_MaximumNumber = value.MaximumNumber;
            }
        }

        /// <summary>
        /// GetValue receives this property's default, 50; unlike CompressionHandPosition, no
        /// property name is passed explicitly.
        /// </summary>
        public byte CompressionDepthGuideline_LowerLimit
        {
            get => GetValue<byte>(50);
            set => SetValue(value);
        }

        public byte CompressionDepthGuideline_UpperLimit
        {
            // Default upper limit 60, ten above the lower default of 50.
            get => GetValue<byte>(60);
            set => SetValue(value);
        }

        public bool CompressionDepthGuideline_DisableScorePenaltyOnToDeep
        {
            // GetValue(true) infers bool from its argument, so no explicit type argument is
            // needed.
            get => GetValue(true);
            set => SetValue(value);
        }

        public bool CompressionDepthGuideline_UseRelativeDepth
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public byte CompressionReleaseGuideline_AcceptableReleaseDepth
        {
            get => GetValue<byte>(5);
            set => SetValue(value);
        }

        /// <summary>
        /// Release force is the only release value wider than a byte, since its default of 2500
        /// would not fit in 0 to 255.
        /// </summary>
        public ushort CompressionReleaseGuideline_AcceptableReleaseForce
        {
            get => GetValue<ushort>(2500);
            set => SetValue(value);
        }

        public byte CompressionRateGuideline_UpperLimit
        {
            get => GetValue<byte>(120);
            set => SetValue(value);
        }

        public byte CompressionRateGuideline_LowerLimit
        {
            // Default lower limit 100, twenty below the upper default of 120.
            get => GetValue<byte>(100);
            set => SetValue(value);
        }

        public byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForSingleRescuerCpr
        {
            get => GetValue<byte>(70);
            set => SetValue(value);
        }

        public byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForTwoRescuerCpr
        {
            get => GetValue<byte>(80);
            set => SetValue(value);
        }

        public byte CompressionInactivityGuideline_MinimumAcceptedFlowTimePercentageForCompressionsOnly
        {
            // Default 100 for compressions-only, above the 70 single-rescuer and 80 two-rescuer
            // defaults.
            get => GetValue<byte>(100);
            set => SetValue(value);
        }

        /// <summary>
        /// Default inactivity feedback timeouts in seconds, rising with the alert level: warning 3,
        /// minor 10, moderate 15, high 20.
        /// </summary>
        public byte CompressionInactivityGuideline_WarningFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>(3);
            set => SetValue(value);
        }

        public byte CompressionInactivityGuideline_MinorAlertFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>(10);
            set => SetValue(value);
        }

        public byte CompressionInactivityGuideline_ModerateAlertFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>(15);
            set => SetValue(value);
        }

        public byte CompressionInactivityGuideline_HighAlertFeedbackTimeoutInSeconds
        {
            get => GetValue<byte>(20);
            set => SetValue(value);
        }

        public byte CompressionCountGuideline_NumberOfCompressionsPerCycleForSingleRescuerCpr
        {
            get => GetValue<byte>(30);
            set => SetValue(value);
        }

        public byte CompressionCountGuideline_NumberOfCompressionsPerCycleForTwoRescuerCpr
        {
            get => GetValue<byte>(30);
            set => SetValue(value);
        }

        public ushort CompressionCountGuideline_MinimumNumberOfCompressionsPerCycleForCompressionsOnly
        {
            // Default 0 for the compressions-only minimum.
            get => GetValue<ushort>(0);
            set => SetValue(value);
        }

        public bool CompressionHandPosition
        {
            // Unlike the other properties, passes its own name explicitly to both GetValue and
            // SetValue; it is not part of any grouped guideline property.
            get => GetValue<bool>(true, nameof(CompressionHandPosition));
            set => SetValue(value, nameof(CompressionHandPosition));
        }


        public ushort VentilationVolumeGuideline_MinVentilationVolumeInMl
        {
            // Default minimum 400, read by VentilationVolumeGuideline's getter.
            get => GetValue<ushort>(400);
            set => SetValue(value);
        }

        public ushort VentilationVolumeGuideline_MaxVentilationVolumeInMl
        {
            get => GetValue<ushort>(700);
            set => SetValue(value);
        }


        public byte VentilationRateGuideline_LowerLimit
        {
            get => GetValue<byte>(8);
            set => SetValue(value);
        }

        public byte VentilationRateGuideline_UpperLimit
        {
            get => GetValue<byte>(12);
            set => SetValue(value);
        }


        public ushort VentilationInflationTimeGuideline_LowerLimit
        {
            // Default lower inflation limit 500, one third of the 1500 upper default.
            get => GetValue<ushort>(500);
            set => SetValue(value);
        }

        public ushort VentilationInflationTimeGuideline_UpperLimit
        {
            get => GetValue<ushort>(1500);
            set => SetValue(value);
        }


        public byte VentilationCountGuideline_NumberOfVentilationsPerCycleForSingleRescuerCpr
        {
            // Default 2, the same as the two-rescuer count.
            get => GetValue<byte>(2);
            set => SetValue(value);
        }

        public byte VentilationCountGuideline_NumberOfVentilationsPerCycleForTwoRescuerCpr
        {
            get => GetValue<byte>(2);
            set => SetValue(value);
        }

        public ushort VentilationCountGuideline_MinimumNumberOfVentilationsForVentilationsOnly
        {
            get => GetValue<ushort>(0);
            set => SetValue(value);
        }

        public byte VentilationInactivity
        {
            // 3 * 10 evaluates to a default of 30; like CompressionHandPosition, this value is not
            // copied by any grouped property.
            get => GetValue<byte>(3 * 10);
            set => SetValue(value);
        }


        public PreVentilationsUsageCommand PreVentilationGuideline_PreVentilationUsage
        {
            // The enum default is passed explicitly as the type argument and value, giving No.
            get => GetValue<PreVentilationsUsageCommand>(PreVentilationsUsageCommand.No);
            set => SetValue(value);
        }

        public byte PreVentilationGuideline_MinimumNumber
        {
            get => GetValue<byte>(5);
            set => SetValue(value);
        }

        public byte PreVentilationGuideline_MaximumNumber
        {
            // Same default as MinimumNumber, so a fresh instance has minimum equal to maximum.
            get => GetValue<byte>(5);
            set => SetValue(value);
        }
    }
}
