/*
 * Keeps the serial number, two firmware version forms and the profile compatibility matrix that a
 * device sends in its scan response. UpdateValuesFrom copies them only from an
 * ExtendedAdvertisementInfoScanResponse. Each private setter discards placeholder values before
 * calling SetValue, and it logs through _device.Info when SetValue returns true.
 */
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.AdvertisementInfos
{
    /// <summary>
    /// All setters are private, so values enter only through UpdateValuesFrom.
    /// </summary>
    public class AdvertisedResusciInfo : BindableObject, ILoggableObject
    {
        private const string AdvertisementLogEventName = "ExtendedAdvertisement";

        private readonly Device _device;
        public AdvertisedResusciInfo(Device device)
        {
            _device = device;
        }

        internal void UpdateValuesFrom(ExtendedAdvertisementInfo extendedAdvertisementInfo)
        {
            // Other subtypes and null fail this pattern and leave all four properties unchanged.
            if(extendedAdvertisementInfo is ExtendedAdvertisementInfoScanResponse extendedAdvertisementInfoScanResponse)
            {
                SerialNumber = extendedAdvertisementInfoScanResponse.SerialNumber;
                FirmwareVersionFullFormat = extendedAdvertisementInfoScanResponse.FirmwareVersionFullFormat;
                FirmwareVersionShortFormat = extendedAdvertisementInfoScanResponse.FirmwareVersionShortFormat;
                ProfileCompatibilityMatrix = extendedAdvertisementInfoScanResponse.ProfileCompatibilityMatrix;
            }
        }

        #region extended advertisement - device info

        public string SerialNumber
        {
            get => GetValue<string>();
            private set
            { 
                // Null or empty serials are skipped, so a response without a serial keeps the one
                // stored before.
                if (!string.IsNullOrEmpty(value) && SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedResusciInfo)}.{nameof(SerialNumber)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(SerialNumber));
                }
            }
        }

        /// <summary>
        /// Both version forms drop null, keeping the last non-null version.
        /// </summary>
        public System.Version FirmwareVersionFullFormat
        {
            get => GetValue<System.Version>();
            private set
            {
                if (value != null && SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedResusciInfo)}.{nameof(FirmwareVersionFullFormat)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(FirmwareVersionFullFormat));
                }
            }
        }

        public System.Version FirmwareVersionShortFormat
        {
            get => GetValue<System.Version>();
            private set
            { 
                if (value != null && SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedResusciInfo)}.{nameof(FirmwareVersionShortFormat)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(FirmwareVersionShortFormat));
                }
            }
        }

        public ProfileCompatibilityMatrix? ProfileCompatibilityMatrix
        {
            get => GetValue<ProfileCompatibilityMatrix?>();
            private set
            {
                // Only NotSet is filtered out. The lifted comparison null != NotSet is true, so a
                // null matrix still reaches SetValue.
                if (value != Constants.Enums.ProfileCompatibilityMatrix.NotSet && SetValue(value))
                {
                    _device.Info($"{nameof(AdvertisedResusciInfo)}.{nameof(ProfileCompatibilityMatrix)} : {value}", flag: AdvertisementLogEventName, callerFunction: nameof(ProfileCompatibilityMatrix));
                }
            }
        }

        #endregion
    }
}
