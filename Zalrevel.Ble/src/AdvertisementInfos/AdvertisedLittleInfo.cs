/*
 * Holds the latest values a device broadcasts in its extended advertisements. The values are split
 * into four groups, and each group arrives as a separate ExtendedAdvertisementInfo subtype.
 * UpdateValuesFrom picks the group by the argument's runtime type and assigns each of its values
 * to a bindable property here. Every property reads and writes through the BindableObject
 * GetValue/SetValue pair. Each private setter calls _device.Info with a shared tag only when
 * SetValue returns true. An update from one group leaves the other groups untouched, so the object
 * builds up its state across several advertisements of different kinds.
 */
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.AdvertisementInfos
{
    /// <summary>
    /// Public code can only read these properties; the one way to change them is UpdateValuesFrom,
    /// which is internal to the assembly.
    /// </summary>
    public class AdvertisedLittleInfo : BindableObject, ILoggableObject
    {
        /// <summary>
        /// Passed as the flag of every log call in this class, so all property-change messages here
        /// carry the same tag; AdvertisedResusciInfo uses the same text.
        /// </summary>
        private const string AdvertisementLogEventName = "ExtendedAdvertisement";

        /// <summary>
        /// Receives every log message; the constructor stores it without a check, so a null device
        /// would surface as a NullReferenceException the first time any setter reaches its log
        /// call.
        /// </summary>
        private readonly Device _device;
        /// <summary>
        /// Keeps the device only for logging; no property is filled here, so reads before the first
        /// matching update return whatever GetValue yields for a property never set.
        /// </summary>
        public AdvertisedLittleInfo(Device device)
        {
            _device = device;
        }

        /// <summary>
        /// Dispatches on the runtime type of the argument; a null argument or a subtype not listed
        /// here matches no case and changes nothing, and properties outside the matched group keep
        /// what they held before.
        /// </summary>
        internal void UpdateValuesFrom(ExtendedAdvertisementInfo extendedAdvertisementInfo)
        {
            switch (extendedAdvertisementInfo)
            {
                // Device info group: firmware, session state, battery and five score reductions,
                // assigned in this order so their log lines appear in this order.
                case ExtendedAdvertisementInfoLittleDeviceInfo extendedAdvertisementInfoLittleDeviceInfo:
                    FirmwareVersion = extendedAdvertisementInfoLittleDeviceInfo.FirmwareVersion;
                    ZalrevelSessionState = extendedAdvertisementInfoLittleDeviceInfo.ZalrevelSessionState;
                    BatteryLevel = extendedAdvertisementInfoLittleDeviceInfo.BatteryLevel;
                    CompressionFlowFractionScoreReduction = extendedAdvertisementInfoLittleDeviceInfo.CompressionFlowFractionScoreReduction;
                    ExcessiveVentilationVolumeScoreReduction = extendedAdvertisementInfoLittleDeviceInfo.ExcessiveVentilationVolumeScoreReduction;
                    HandPositionScoreReduction = extendedAdvertisementInfoLittleDeviceInfo.HandPositionScoreReduction;
                    PreVentsTooFewScoreReduction = extendedAdvertisementInfoLittleDeviceInfo.PreVentsTooFewScoreReduction;
                    PreVentsTooManyScoreReduction = extendedAdvertisementInfoLittleDeviceInfo.PreVentsTooManyScoreReduction;
                    break;
                // Scoring group: the four totals are ushort (0 to 65535), while the two averages
                // and the no-flow percentage are byte (0 to 255).
                case ExtendedAdvertisementInfoLittleScoring extendedAdvertisementInfoLittleScoring:
                    TotalCompressions = extendedAdvertisementInfoLittleScoring.TotalCompressions;
                    TotalCompressionsWithAdequateDepth = extendedAdvertisementInfoLittleScoring.TotalCompressionsWithAdequateDepth;
                    TotalCompressionsWithLeaning = extendedAdvertisementInfoLittleScoring.TotalCompressionsWithLeaning;
                    AverageCompressionRate = extendedAdvertisementInfoLittleScoring.AverageCompressionRate;
                    AverageCompressionDepth = extendedAdvertisementInfoLittleScoring.AverageCompressionDepth;
                    TotalVentilations = extendedAdvertisementInfoLittleScoring.TotalVentilations;
                    PercentNoFlowTime = extendedAdvertisementInfoLittleScoring.PercentNoFlowTime;
                    break;

                // Serial number advertisements update only this one property.
                case ExtendedAdvertisementInfoLittleSerialNumber extendedAdvertisementInfoLittleSerialNumber:
                    SerialNumber = extendedAdvertisementInfoLittleSerialNumber.SerialNumber;
                    break;

                // Statistics group: three scores, six reductions and one ushort count.
                case ExtendedAdvertisementInfoLittleStatistics extendedAdvertisementInfoLittleStatistics:
                    CompressionScore = extendedAdvertisementInfoLittleStatistics.CompressionScore;
                    IncompleteReleaseScoreReduction = extendedAdvertisementInfoLittleStatistics.IncompleteReleaseScoreReduction;
                    DepthScoreReduction = extendedAdvertisementInfoLittleStatistics.DepthScoreReduction;
                    TooLowCompressionRateScoreReduction = extendedAdvertisementInfoLittleStatistics.TooLowCompressionRateScoreReduction;
                    TooHighCompressionRateScoreReduction = extendedAdvertisementInfoLittleStatistics.TooHighCompressionRateScoreReduction;
                    PerSetCompressionsScoreReduction = extendedAdvertisementInfoLittleStatistics.PerSetCompressionsScoreReduction;
                    VentilationScore = extendedAdvertisementInfoLittleStatistics.VentilationScore;
                    CprScore = extendedAdvertisementInfoLittleStatistics.CprScore;
                    NumberOfVentilationsWithAdequateVolume = extendedAdvertisementInfoLittleStatistics.NumberOfVentilationsWithAdequateVolume;
                    PerSetVentScoreReduction = extendedAdvertisementInfoLittleStatistics.PerSetVentScoreReduction;
                    break;
            }
        }

        #region device info

        /// <summary>
        /// Null versions are dropped before SetValue, so an advertisement without a parsed version
        /// keeps the last known one rather than clearing it.
        /// </summary>
        public System.Version FirmwareVersion
        {
            get => GetValue<System.Version>();
            private set
            {
                if (value != null && SetValue(value))
                {
                    // The message is built from nameof values, so version 2.1.0 yields
                    // "AdvertisedLittleInfo.FirmwareVersion : 2.1.0"; callerFunction is likewise
                    // the property name, not the setter.
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(FirmwareVersion)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(FirmwareVersion));
                }
            }
        }

        public byte BatteryLevel
        {
            get => GetValue<byte>();
            private set
            { 
                // Value-type setters have no guard like FirmwareVersion's, so a battery level of 0
                // goes to SetValue like any other value.
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(BatteryLevel)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(BatteryLevel));
                }
            }
        }

        public ZalrevelSessionState ZalrevelSessionState
        {
            get => GetValue<ZalrevelSessionState>();
            private set
            {
                if (SetValue(value))
                {
                    // Logs the enum name followed by its numeric value cast to byte, so both the
                    // readable state and the raw value appear; an undefined numeric value prints
                    // as the number twice.
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(ZalrevelSessionState)} : {value}({(byte) value})", flag: AdvertisementLogEventName, callerFunction: nameof(ZalrevelSessionState));
                }
            }
        }

        /// <summary>
        /// This and the next four reductions belong to the device info group, not the statistics
        /// group, and are refreshed only when an ExtendedAdvertisementInfoLittleDeviceInfo arrives.
        /// </summary>
        public byte CompressionFlowFractionScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(CompressionFlowFractionScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(CompressionFlowFractionScoreReduction));
                }
            }
        }

        public byte ExcessiveVentilationVolumeScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(ExcessiveVentilationVolumeScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(ExcessiveVentilationVolumeScoreReduction));
                }
            }
        }

        /// <summary>
        /// Every property here follows the same getter/setter pattern; a new property also needs
        /// its assignment in the matching case of UpdateValuesFrom, or it is never filled.
        /// </summary>
        public byte HandPositionScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(HandPositionScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(HandPositionScoreReduction));
                }
            }
        }

        public byte PreVentsTooFewScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(PreVentsTooFewScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(PreVentsTooFewScoreReduction));
                }
            }
        }

        public byte PreVentsTooManyScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(PreVentsTooManyScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(PreVentsTooManyScoreReduction));
                }
            }
        }

        #endregion

        #region extended advertisement scoring info

        /// <summary>
        /// A ushort cannot hold a count above 65535; this setter stores whatever the advertisement
        /// subtype has already parsed.
        /// </summary>
        public ushort TotalCompressions
        {
            get => GetValue<ushort>();
            private set
            {
                // For 120 the message reads "AdvertisedLittleInfo.TotalCompressions : 120".
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(TotalCompressions)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(TotalCompressions));
                }
            }
        }

        /// <summary>
        /// Copied independently of TotalCompressions; no check here keeps it at or below that
        /// total.
        /// </summary>
        public ushort TotalCompressionsWithAdequateDepth
        {
            get => GetValue<ushort>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(TotalCompressionsWithAdequateDepth)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(TotalCompressionsWithAdequateDepth));
                }
            }
        }

        public ushort TotalCompressionsWithLeaning
        {
            get => GetValue<ushort>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(TotalCompressionsWithLeaning)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(TotalCompressionsWithLeaning));
                }
            }
        }

        /// <summary>
        /// Rate and depth are single bytes, so each is limited to 0 to 255.
        /// </summary>
        public byte AverageCompressionRate
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(AverageCompressionRate)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(AverageCompressionRate));
                }
            }
        }

        public byte AverageCompressionDepth
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(AverageCompressionDepth)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(AverageCompressionDepth));
                }
            }
        }

        /// <summary>
        /// Counted in a ushort like the compression totals, unlike the byte-sized scores.
        /// </summary>
        public ushort TotalVentilations
        {
            get => GetValue<ushort>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(TotalVentilations)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(TotalVentilations));
                }
            }
        }

        /// <summary>
        /// Stored as a byte with no range check, so any value from 0 to 255 is kept as given.
        /// </summary>
        public byte PercentNoFlowTime
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(PercentNoFlowTime)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(PercentNoFlowTime));
                }
            }
        }

        #endregion

        #region extended advertisement - serial number info

        /// <summary>
        /// Unlike AdvertisedResusciInfo.SerialNumber, this setter does not filter null or empty
        /// values before SetValue, so an empty serial replaces a stored one.
        /// </summary>
        public string SerialNumber
        {
            get => GetValue<string>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(SerialNumber)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(SerialNumber));
                }
            }
        }

        #endregion

        #region extended advertisement - statistics info

        /// <summary>
        /// Statistics-group values change only when an ExtendedAdvertisementInfoLittleStatistics is
        /// passed to UpdateValuesFrom.
        /// </summary>
        public byte CompressionScore
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(CompressionScore)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(CompressionScore));
                }
            }
        }

        /// <summary>
        /// Reductions are stored as raw bytes; nothing here subtracts them from CompressionScore.
        /// </summary>
        public byte IncompleteReleaseScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(IncompleteReleaseScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(IncompleteReleaseScoreReduction));
                }
            }
        }

        public byte DepthScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(DepthScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(DepthScoreReduction));
                }
            }
        }

        /// <summary>
        /// The too-low and too-high rate reductions are separate properties, and this class does
        /// nothing to stop both from being non-zero.
        /// </summary>
        public byte TooLowCompressionRateScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(TooLowCompressionRateScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(TooLowCompressionRateScoreReduction));
                }
            }
        }

        public byte TooHighCompressionRateScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(TooHighCompressionRateScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(TooHighCompressionRateScoreReduction));
                }
            }
        }

        public byte PerSetCompressionsScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(PerSetCompressionsScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(PerSetCompressionsScoreReduction));
                }
            }
        }

        /// <summary>
        /// VentilationScore comes from the statistics group, while the ExcessiveVentilationVolume
        /// and PreVents reductions come from the device info group, so they can be refreshed at
        /// different times.
        /// </summary>
        public byte VentilationScore
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(VentilationScore)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(VentilationScore));
                }
            }
        }

        /// <summary>
        /// CprScore is copied as advertised; it is not computed here from CompressionScore and
        /// VentilationScore.
        /// </summary>
        public byte CprScore
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(CprScore)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(CprScore));
                }
            }
        }

        /// <summary>
        /// The only ushort in the statistics group, so this count can exceed 255 while the scores
        /// cannot.
        /// </summary>
        public ushort NumberOfVentilationsWithAdequateVolume
        {
            get => GetValue<ushort>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(NumberOfVentilationsWithAdequateVolume)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(NumberOfVentilationsWithAdequateVolume));
                }
            }
        }

        /// <summary>
        /// Last property of the statistics group; like the rest, it logs only when SetValue returns
        /// true.
        /// </summary>
        public byte PerSetVentScoreReduction
        {
            get => GetValue<byte>();
            private set
            {
                if (SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedLittleInfo)}.{nameof(PerSetVentScoreReduction)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(PerSetVentScoreReduction));
                }
            }
        }

        #endregion
    }
}
