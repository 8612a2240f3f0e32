/*
 * Keeps the AED-specific values from a device's extended advertisement as bindable properties and
 * logs each change through the owning device. Since every setter is private, UpdateValuesFrom is
 * the only code here that writes them. It ignores any advertisement that is not the AED subtype
 * and otherwise copies each field into the matching setter. Each setter stores through SetValue
 * and logs only when SetValue returns true. A few setters also reject empty or unset input, so the
 * last good value stays in place.
 */
using System;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.AdvertisementInfos
{
    public class AdvertisedAedInfo : BindableObject, ILoggableObject
    {
        /// <summary>
        /// Used only as the logging target. Each setter calls Info on it after a successful
        /// SetValue, so it must be non-null before any update arrives.
        /// </summary>
        private readonly Device _device;

        public AdvertisedAedInfo(Device device)
        {
            _device = device;
        }

        internal void UpdateValuesFrom(ExtendedAdvertisementInfo extendedAdvertisementInfo)
        {
            // The pattern match returns early for null or any other ExtendedAdvertisementInfo
            // subtype and leaves every stored value as it was. There is no partial copy.
            if (extendedAdvertisementInfo is not ExtendedAdvertisementInfoAed extendedAdvertisementInfoAed) return;

            // Each assignment runs its own setter, so log lines are written in this order, one per
            // property whose SetValue returns true.
            SerialNumber = extendedAdvertisementInfoAed.SerialNumber;
            FirmwareVersionFullFormat = extendedAdvertisementInfoAed.FirmwareVersionFullFormat;
            FirmwareVersionShortFormat = extendedAdvertisementInfoAed.FirmwareVersionShortFormat;
            ProfileCompatibilityMatrix = extendedAdvertisementInfoAed.ProfileCompatibilityMatrix;
            IsPaired = extendedAdvertisementInfoAed.IsPaired;

            IsAedModeFullyAutomatic = extendedAdvertisementInfoAed.IsAedModeFullyAutomatic;
            IsMetronomeEnabledDuringCpr = extendedAdvertisementInfoAed.IsMetronomeEnabledDuringCpr;
            IsPadsConnectorPluggedIn = extendedAdvertisementInfoAed.IsPadsConnectorPluggedIn;
            IsPadsPlacedOnManikin = extendedAdvertisementInfoAed.IsPadsPlacedOnManikin;
            IsDeviceConfigured = extendedAdvertisementInfoAed.IsDeviceConfigured;
            IsShockableRhythm = extendedAdvertisementInfoAed.IsShockableRhythm;
            IsChildModeEnabled = extendedAdvertisementInfoAed.IsChildModeEnabled;

            // The numeric and enum fields below have no filtering in their setters. Whatever the
            // advertisement carries, including zero, is passed to SetValue.
            ShockCounter = extendedAdvertisementInfoAed.ShockCounter;
            AedScenarioState = extendedAdvertisementInfoAed.AedScenarioState;
            AudioLanguageId = extendedAdvertisementInfoAed.AudioLanguageId;
            AudioVolumePercentage = extendedAdvertisementInfoAed.AudioVolumePercentage;
            CurrentScenarioIndex = extendedAdvertisementInfoAed.CurrentScenarioIndex;
            TimeStampInMs = extendedAdvertisementInfoAed.TimeStampInMs;
            NumberOfAvailableScenarios = extendedAdvertisementInfoAed.NumberOfAvailableScenarios;
            HashOfPairedRemoteClient = extendedAdvertisementInfoAed.HashOfPairedRemoteClient;
        }

        public string SerialNumber
        {
            get => GetValue<string>();
            private set
            {
                // A null or empty serial is dropped before SetValue. For example, if "A1" is
                // stored and a later advertisement carries "", the value stays "A1" and nothing is
                // logged.
                if (string.IsNullOrEmpty(value)) return;
                if (!SetValue(value)) return;

                // This message uses a literal property name, unlike the other setters' nameof
                // form. Renaming the property will not change this log text.
                _device.Info("AdvertisedAedInfo.SerialNumber : " + value, "ExtendedAdvertisement");
            }
        }

        public Version FirmwareVersionFullFormat
        {
            get => GetValue<Version>();
            private set
            {
                // A null version is skipped, so an advertisement without a parsed full-format
                // version keeps the previous one.
                if (value == null) return;
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(FirmwareVersionFullFormat)} : {value}", "ExtendedAdvertisement");
            }
        }

        public Version FirmwareVersionShortFormat
        {
            get => GetValue<Version>();
            private set
            {
                // Same rule as the full format: null never overwrites a stored short-format
                // version.
                if (value == null) return;
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(FirmwareVersionShortFormat)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public ProfileCompatibilityMatrix? ProfileCompatibilityMatrix
        {
            get => GetValue<ProfileCompatibilityMatrix?>();
            private set
            {
                // Only NotSet is filtered. A null value compares unequal to NotSet, so null passes
                // this check and goes to SetValue.
                if (value == Constants.Enums.ProfileCompatibilityMatrix.NotSet) return;
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(ProfileCompatibilityMatrix)} : {value}", "ExtendedAdvertisement");
            }
        }

        public ushort HashOfPairedRemoteClient
        {
            get => GetValue<ushort>();
            private set
            {
                // No filter here. A hash of 0 is stored like any other value.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(HashOfPairedRemoteClient)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsPaired
        {
            get => GetValue<bool>();
            private set
            {
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsPaired)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public uint TimeStampInMs
        {
            get => GetValue<uint>();
            private set
            {
                // Any value SetValue accepts is logged, so a timestamp that differs between
                // advertisements yields one log line per update that reaches this setter.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(TimeStampInMs)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public byte AudioVolumePercentage
        {
            get => GetValue<byte>();
            private set
            {
                // The byte range 0–255 is not clamped to a percentage. For example, 150 would be
                // stored and logged as 150.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(AudioVolumePercentage)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public byte NumberOfAvailableScenarios
        {
            get => GetValue<byte>();
            private set
            {
                // The count and CurrentScenarioIndex are set independently. Nothing here checks
                // that the index is below the count.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(NumberOfAvailableScenarios)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public byte CurrentScenarioIndex
        {
            get => GetValue<byte>();
            private set
            {
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(CurrentScenarioIndex)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public byte ShockCounter
        {
            get => GetValue<byte>();
            private set
            {
                // Stored as received. A drop from 5 to 0 is accepted and logged like an increase.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(ShockCounter)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public byte AudioLanguageId
        {
            get => GetValue<byte>();
            private set
            {
                // The raw byte is stored. This class does not map it to a language.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(AudioLanguageId)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsPadsConnectorPluggedIn
        {
            get => GetValue<bool>();
            private set
            {
                // This and the boolean setters below apply no filter, so false is stored like
                // true.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsPadsConnectorPluggedIn)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsPadsPlacedOnManikin
        {
            get => GetValue<bool>();
            private set
            {
                // Set in the same update as the connector flag above. The two values are not
                // checked against each other.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsPadsPlacedOnManikin)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsShockableRhythm
        {
            get => GetValue<bool>();
            private set
            {
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsShockableRhythm)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsAedModeFullyAutomatic
        {
            get => GetValue<bool>();
            private set
            {
                // Copied from the advertisement's mode flag without interpretation.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsAedModeFullyAutomatic)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsChildModeEnabled
        {
            get => GetValue<bool>();
            private set
            {
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsChildModeEnabled)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsMetronomeEnabledDuringCpr
        {
            get => GetValue<bool>();
            private set
            {
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsMetronomeEnabledDuringCpr)} : {value}", "ExtendedAdvertisement");
            }
        }
        
        public bool IsDeviceConfigured
        {
            get => GetValue<bool>();
            private set
            {
                // A device can report false here after true, and that change is stored and logged.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(IsDeviceConfigured)} : {value}", "ExtendedAdvertisement");
            }
        }

        public AedScenarioState AedScenarioState
        {
            // Unlike the other getters, this one passes NotStarted as the fallback. Before any
            // update arrives it reads NotStarted rather than the enum's default value.
            get => GetValue(AedScenarioState.NotStarted);
            private set
            {
                // No filter, so any state, including NotStarted, overwrites the current one.
                if (!SetValue(value)) return;

                _device.Info($"{nameof(AdvertisedAedInfo)}.{nameof(AedScenarioState)} : {value}", "ExtendedAdvertisement");
            }
        }
    }
}
