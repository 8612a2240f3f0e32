/*
 * Keeps the firmware version strings reported by a connected device and notifies bound views of
 * each change. UpdateInfo reads the device's firmware list once and picks entries by module type.
 * It falls back to the "Unknown" text for any module that is not found, or when the list is null.
 * It then pushes the results through the property setters, so only changed values raise
 * PropertyChanged. Finally it asks the device whether it exposes the AED link service and records
 * the answer in AEDSkinAppVersion.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Zalrevel.Ble;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.ServiceDefinitions;

namespace TeamReporter.App.Shared.Models.ConnectionModule
{
    public class ManikinFirmwareInfo: INotifyPropertyChanged
    {
        /// <summary>
        /// Placeholder text shown for any version that could not be read; every version field
        /// except the AED one starts with it.
        /// </summary>
        private const string UnknownVersionString = "Unknown";

        private string _mainBoardAppVersion = UnknownVersionString;
        private string _bLEAppVersion       = UnknownVersionString;
        private string _cPRBootloader       = UnknownVersionString;
        private string _cPRAppVersion       = UnknownVersionString;
        private string _libVersion          = UnknownVersionString;
        /// <summary>
        /// Starts empty rather than "Unknown", because an empty value here marks a device without
        /// the AED link service, as set at the end of UpdateInfo.
        /// </summary>
        private string _aedSkinAppVersion   = string.Empty;
        private bool   _hasAvailableUpdates;

        public bool HasAvailableUpdates
        {
            get => _hasAvailableUpdates;
            set
            {
                if (_hasAvailableUpdates == value)
                {
                    return;
                }
                _hasAvailableUpdates = value;
                OnPropertyChanged();
            }
        }

        public string MainBoardAppVersion
        {
            get => _mainBoardAppVersion;
            set
            {
                // Case-insensitive check, as in every string setter here: writing "1.2.0-RC" over
                // "1.2.0-rc" keeps the old text and raises nothing.
                if (string.Equals(_mainBoardAppVersion, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _mainBoardAppVersion = value;
                OnPropertyChanged();
            }
        }

        public string BLEAppVersion
        {
            get => _bLEAppVersion;

            set
            {
                if (string.Equals(_bLEAppVersion, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _bLEAppVersion = value;
                OnPropertyChanged();
            }
        }

        public string CPRBootloader
        {
            get => _cPRBootloader;
            set
            {
                if (string.Equals(_cPRBootloader, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _cPRBootloader = value;
                OnPropertyChanged();
            }
        }

        public string CPRAppVersion
        {
            get => _cPRAppVersion;
            set
            {
                if (string.Equals(_cPRAppVersion, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _cPRAppVersion = value;
                OnPropertyChanged();
            }
        }

        public string LibVersion
        {
            get => _libVersion;
            set
            {
                if (string.Equals(_libVersion, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _libVersion = value;
                OnPropertyChanged();
            }
        }

        public string AEDSkinAppVersion
        {
            get => _aedSkinAppVersion;
            set
            {
                if (string.Equals(_aedSkinAppVersion, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                _aedSkinAppVersion = value;
                OnPropertyChanged();
            }
        }

        public async Task UpdateInfo(Device device)
        {
            // A null device leaves all current values untouched, so earlier readings persist.
            if (device == null)
            {
                return;
            }
            // The result may be null; every lookup below uses ?. and ??, so a null list yields
            // "Unknown" for each module instead of throwing.
            var firmwares           = await device.ReadFirmwareInformationAsync();
            // FirstOrDefault takes the first entry of the wanted module type; if the device
            // reports two Main entries, the later one is ignored.
            var mainBoardAppVersion = firmwares?.FirstOrDefault(m => m.FirmwareModuleType == FirmwareModuleType.Main)?.Version.ToString() ?? UnknownVersionString;
            var bLEAppversion       = firmwares?.FirstOrDefault(m => m.FirmwareModuleType == FirmwareModuleType.CprMeterBle)?.Version.ToString() ?? UnknownVersionString;
            var cPRAppVersion       = firmwares?.FirstOrDefault(m => m.FirmwareModuleType == FirmwareModuleType.Main)?.Version.ToString() ?? UnknownVersionString;
            var cpr_bootloader      = UnknownVersionString;
            var libVersion          = firmwares?.FirstOrDefault(m => m.FirmwareModuleType == FirmwareModuleType.CanModule)?.Version.ToString() ?? UnknownVersionString;

            // These assignments go through the setters, so a re-read that yields the same strings
            // raises no PropertyChanged events.
            BLEAppVersion = bLEAppversion;
            MainBoardAppVersion = mainBoardAppVersion;
            CPRAppVersion = cPRAppVersion;
            CPRBootloader = cpr_bootloader;
            LibVersion = libVersion;

            // This second awaited call runs only after the version properties have been updated,
            // so listeners can see the new versions before the AED value changes.
            var aedSkinAppversion = await device.HasServiceAsync(AedLinkServiceDefinition.Id);
                
            // With the service present the field shows "Unknown"; without it the field becomes
            // empty, matching its initial state.
            AEDSkinAppVersion = aedSkinAppversion ? UnknownVersionString:string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called from the setters, with the property name supplied by CallerMemberName; with no
        /// subscribers nothing is invoked.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
