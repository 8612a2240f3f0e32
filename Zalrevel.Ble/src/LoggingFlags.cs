/*
 * Defines the tag strings used to group this library's log messages, together with a default log
 * level for each tag.
 */
using System.Collections.Generic;

using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble
{
    public static class LoggingFlags
    {
        /// <summary>
        /// Each tag's text is its own member name through nameof, so renaming a member also changes
        /// the tag written to the log.
        /// </summary>
        public const string Scanning = nameof(Scanning);
        public const string Advertisement = nameof(Advertisement); 
        public const string BluetoothNative =  nameof(BluetoothNative);
        public const string KnownServicesAndCharacteristics =  nameof(KnownServicesAndCharacteristics);
        public const string ServiceAndCharacteristicsExploration = nameof(ServiceAndCharacteristicsExploration);
        public const string CharacteristicAccess = nameof(CharacteristicAccess);
        public const string Pairing = nameof(Pairing);
        public const string Connection = nameof(Connection);
        public const string Authentication = nameof(Authentication);
        public const string Audio = nameof(Audio);
        public const string BatteryLevel = nameof(BatteryLevel);
        public const string SignalStrength = nameof(SignalStrength);
        public const string Configuration = nameof(Configuration);
        public const string FirmwareInformationReading = nameof(FirmwareInformationReading);
        public const string FirmwarePackages = nameof(FirmwarePackages);
        public const string NordicDfu = nameof(NordicDfu);
        public const string FirmwareInstallation = nameof(FirmwareInstallation);
        public const string Maintenance = nameof(Maintenance);
        public const string SerialNumber = nameof(SerialNumber);
        public const string Name = nameof(Name);
        public const string DeviceIO = nameof(DeviceIO);
        public const string CprMeter = nameof(CprMeter);
        public const string Advertiser = nameof(Advertiser);
        public const string Broadcasting = nameof(Broadcasting);
        public const string Permission = nameof(Permission);
        public const string Ping = nameof(Ping);
        public const string ExtendedAdvertisement = nameof(ExtendedAdvertisement);
        public const string Guidelines = nameof(Guidelines);

        /// <summary>
        /// Every tag above is listed here at Debug, except Pairing, which has no entry. The field
        /// and the dictionary are public and writable, so callers can change levels or replace the
        /// table.
        /// </summary>
        public static IDictionary<string, LogLevel> Defaults = new Dictionary<string,LogLevel>()
        {
            {Scanning,  LogLevel.Debug},
            {Advertisement,  LogLevel.Debug},
            {BluetoothNative,  LogLevel.Debug},
            {KnownServicesAndCharacteristics,  LogLevel.Debug},
            {ServiceAndCharacteristicsExploration,  LogLevel.Debug},
            {CharacteristicAccess,  LogLevel.Debug},
            { Connection,  LogLevel.Debug},
            {Authentication, LogLevel.Debug},
            {Audio, LogLevel.Debug},
            {BatteryLevel, LogLevel.Debug},
            {SignalStrength, LogLevel.Debug},
            {Configuration, LogLevel.Debug},
            {NordicDfu, LogLevel.Debug},
            {FirmwareInformationReading, LogLevel.Debug},
            {FirmwarePackages, LogLevel.Debug},
            {FirmwareInstallation, LogLevel.Debug},
            {Maintenance, LogLevel.Debug},
            {SerialNumber, LogLevel.Debug},
            {Name, LogLevel.Debug},
            {DeviceIO, LogLevel.Debug},
            {CprMeter, LogLevel.Debug},
            {Advertiser, LogLevel.Debug},
            {Broadcasting, LogLevel.Debug},
            {Permission, LogLevel.Debug},
            {Ping, LogLevel.Debug},
            {ExtendedAdvertisement, LogLevel.Debug},
            {Guidelines, LogLevel.Debug},
        };
    }
}
