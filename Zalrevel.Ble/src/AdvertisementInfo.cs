/*
 * Turns one Android BLE ScanResult into a bindable snapshot of a single advertisement. The public
 * constructor splits the raw scan record into parts. It then fills the properties in a fixed
 * order: first plain values from the ScanResult, then a manufacturer data buffer rebuilt from the
 * manufacturer-specific parts, then the manufacturer read from that buffer. Only when the
 * manufacturer is Zalrevel_Medical_AS does it also read the device type, status and extended
 * payload, at fixed offsets of that buffer. Values live in the BindableObject store through
 * GetValue and SetValue, and every setter is private, so outside code can read them but not change
 * them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using Android.Bluetooth.LE;

using Zalrevel.Ble.Abstraction;
using Zalrevel.Ble.AdvertisementInfos;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Helpers;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble
{
    /// <summary>
    /// Parsed result of scanning
    /// </summary>
    public class AdvertisementInfo : BindableObject, IAdvertisementInfo
    {
        /// <summary>
        /// Chained by the public constructor through this(), so DateReceived is the UTC time at
        /// which the advertisement was parsed.
        /// </summary>
        private AdvertisementInfo()
        {
            DateReceived = DateTime.UtcNow;
        }

        public DateTime DateReceived
        {
            get => GetValue<DateTime>();
            private set => SetValue(value);
        }

        public string DeviceName
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public ObservableCollection<Guid> ServicesGuids
        {
            // A new empty collection is passed as the fallback, so readers get an empty list
            // instead of null before anything is stored.
            get => GetValue(new ObservableCollection<Guid>());
            private set => SetValue(value);
        }

        public bool IsConnectable
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        public int RawSignalStrengthInDBm
        {
            get => GetValue<int>();
            private set => SetValue(value);
        }

        public int TransmitPowerLevelInDBm
        {
            get => GetValue<int>();
            private set => SetValue(value);
        }

        /// <summary>
        /// E.g. 00:11:22:33:44:FF
        /// </summary>
        public string BluetoothAddress
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public byte[] ManufacturerData
        {
            get => GetValue<byte[]>();
            private set => SetValue(value);
        }

        public ManufacturerIdConstants Manufacturer
        {
            // -1 is passed as the fallback for when no manufacturer has been stored yet.
            get => GetValue((ManufacturerIdConstants)(-1));
            private set
            {
                // Manufacturer and ManufacturerId keep each other in step, and each writes the
                // other only when SetValue reports a change. Setting Manufacturer stores it and
                // sets ManufacturerId to its short value. That setter casts back to the same
                // Manufacturer, where SetValue sees no change and the round ends.
                if (SetValue(value))
                    ManufacturerId = (short)value;
            }
        }

        public int ManufacturerId
        {
            get => GetValue<int>();
            private set
            {
                if (SetValue(value))
                    Manufacturer = (ManufacturerIdConstants)(short)value;
            }
        }

        /// <summary>
        /// Takes the id from the start of ManufacturerData, where GetManufacturerData writes the
        /// company id ahead of its data, so it yields the id of the first group.
        /// </summary>
        private ManufacturerIdConstants GetManufacturer()
        {
            return ManufacturerData.GetManufacturerIdFromManufacturingDataPreamble();
        }

        public ZalrevelDeviceType DeviceType
        {
            get => GetValue(ZalrevelDeviceType.Unknown);
            private set => SetValue(value);
        }
        public short DeviceTypeId
        {
            get => GetValue<short>();
            private set
            {
                // When SetValue reports no change, DeviceType is left untouched; otherwise it is
                // looked up in ZalrevelBleDeviceTypeIdMap, and an id missing from the map gives
                // Unknown.
                if (!SetValue(value))
                    return;
                
                DeviceType = ZalrevelConstants.ZalrevelBleDeviceTypeIdMap.TryGetValue(value, out var deviceType)
                    ? deviceType
                    : ZalrevelDeviceType.Unknown;
            }
        }

        public ZalrevelDeviceStatus DeviceStatus
        {
            get => GetValue(ZalrevelDeviceStatus.Unknown);
            private set => SetValue(value);
        }

        public ExtendedAdvertisementInfo ExtendedAdvertisementInfo
        {
            get => GetValue<ExtendedAdvertisementInfo>();
            private set => SetValue(value);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();

            builder.AppendLine(@$"AdvertisementInfo.DeviceName={DeviceName}");
            // Each enum is printed as its name followed by its number in parentheses.
            builder.AppendLine(@$"{nameof(AdvertisementInfo)}.{nameof(Manufacturer)}={Manufacturer}({(short)Manufacturer})");
            builder.AppendLine(@$"{nameof(AdvertisementInfo)}.{nameof(DeviceType)}={DeviceType}({(int)DeviceType})");
            builder.AppendLine(@$"{nameof(AdvertisementInfo)}.{nameof(DeviceStatus)}={DeviceStatus}({(int)DeviceStatus})");
            builder.AppendLine(@$"AdvertisementInfo.ManufacturerData={ManufacturerData.ToDebugString()}");
            builder.AppendLine(@$"{ExtendedAdvertisementInfo}");

            return builder.ToString();
        }

        /// <summary>
        /// Converts the variable payload of the manufacturer data to ExtendedAdvertisementInfo.
        /// </summary>
        public ExtendedAdvertisementInfo ByteArrayToExtendedAdvertisementInfo(ZalrevelManufacturerDataType manufacturerDataType, byte[] variablePayload)
        {
            // An exception from any payload constructor is logged as a warning under the
            // Advertisement flag, with the type number and payload bytes, and null is returned, so
            // a malformed payload does not escape this method.
            try
            {
                // Type bytes not listed here still produce an ExtendedAdvertisementInfoUnknown, so
                // null comes only from the catch below.
                ExtendedAdvertisementInfo extendedAdvertisementInfo = manufacturerDataType switch
                {
                    ZalrevelManufacturerDataType.LittleScoring => new ExtendedAdvertisementInfoLittleScoring(variablePayload),
                    ZalrevelManufacturerDataType.LittleStatistics => new ExtendedAdvertisementInfoLittleStatistics(variablePayload),
                    ZalrevelManufacturerDataType.LittleDeviceInfo => new ExtendedAdvertisementInfoLittleDeviceInfo(variablePayload),
                    ZalrevelManufacturerDataType.LittleSerialNumber => new ExtendedAdvertisementInfoLittleSerialNumber(variablePayload),
                    ZalrevelManufacturerDataType.AedExtendedResponse => new ExtendedAdvertisementInfoAed(variablePayload),
                    ZalrevelManufacturerDataType.ScanResponse => new ExtendedAdvertisementInfoScanResponse(variablePayload),
                    _ => new ExtendedAdvertisementInfoUnknown(variablePayload),
                };
                return extendedAdvertisementInfo;
            }
            catch (Exception exception)
            {
                this.Warn($"Failed to parse extended advertisement info: '{(int)manufacturerDataType}', {variablePayload.ToDebugString()}", flag: LoggingFlags.Advertisement, exception: exception);
                return null;
            }
        }

        public ScanResult ScanResult { get; }
        public ScanRecordPart[] ScanRecordParts { get; }
        public AdvertisementInfo(ScanResult scanResult) : this()
        {
            // A null ScanResult is rejected up front, and ScanRecordParts is parsed before the
            // getters below because GetManufacturerData reads it.
            ScanResult = scanResult ?? throw new ArgumentException(nameof(scanResult));
            ScanRecordParts = RawBleBytesParser.Parse(scanResult.ScanRecord?.GetBytes());

            DeviceName = GetDeviceName();
            ServicesGuids = GetServicesGuids();
            IsConnectable = GetIsConnectable();
            BluetoothAddress = GetBluetoothAddress();
            RawSignalStrengthInDBm = GetRawSignalStrengthInDBm();
            TransmitPowerLevelInDBm = GetTransmitPowerLevelInDBm();
            ManufacturerData = GetManufacturerData();
            // Manufacturer must be set before the next three lines, since each returns null unless
            // it is the Zalrevel id.
            Manufacturer = GetManufacturer();
            // When a getter returns null (another manufacturer, or data too short), the current
            // value is written back, so the defaults of 0 and Unknown stay.
            DeviceTypeId = GetDeviceTypeId() ?? DeviceTypeId;
            DeviceStatus = GetDeviceStatus() ?? DeviceStatus;
            ExtendedAdvertisementInfo = GetExtendedAdvertisementInfo() ?? ExtendedAdvertisementInfo;
        }

        private short? GetDeviceTypeId()
        {
            if (this.Manufacturer != ManufacturerIdConstants.Zalrevel_Medical_AS)
                return null;

            // The company id sits in front, so index 2 is the first byte after it, and the length
            // must exceed 2 to read it. For example, a 4-byte buffer yields the type from index 2
            // and the status from index 3, but no extended info.
            if (ManufacturerData.Length <= 2)
                return null;

            var deviceType = (short)ManufacturerData.ToByteOrDefault(2, 0);
            return deviceType;
        }

        private ZalrevelDeviceStatus? GetDeviceStatus()
        {
            if (this.Manufacturer != ManufacturerIdConstants.Zalrevel_Medical_AS)
                return null;

            if (ManufacturerData.Length <= 3)
                return null;

            var deviceStatus = ((ZalrevelDeviceStatus)ManufacturerData.ToByteOrDefault(3, 0));
            return deviceStatus;
        }

        private ExtendedAdvertisementInfo GetExtendedAdvertisementInfo()
        {
            if (this.Manufacturer != ManufacturerIdConstants.Zalrevel_Medical_AS)
            {
                return null;
            }

            // Byte 4 picks the payload type and everything from index 5 on is the payload. A
            // buffer of exactly 5 bytes has a type but no payload and gives null, while 9 bytes
            // give a 4-byte payload.
            if (ManufacturerData.Length <= 5)
            {
                return null;
            }

            var variablePayload = ManufacturerData.Skip(5).ToArray();
            var manufacturerDataType = (ZalrevelManufacturerDataType)ManufacturerData.ToByteOrDefault(4, 0);
            return ByteArrayToExtendedAdvertisementInfo(manufacturerDataType, variablePayload);
        }

        private string GetDeviceName()
        {
            return ScanResult.ScanRecord?.DeviceName;
        }

        private ObservableCollection<Guid> GetServicesGuids()
        {
            // A null anywhere along the chain ends in an empty collection.
            var serviceGuids = ScanResult?.ScanRecord?.ServiceUuids?.Select(serviceUuid => serviceUuid.Uuid.ToGuid());
            return new ObservableCollection<Guid>(serviceGuids ?? Enumerable.Empty<Guid>());
        }

        private bool GetIsConnectable()
        {
            var androidVersion = Android.OS.Build.VERSION.SdkInt;
            // ScanResult.IsConnectable exists only from API level 26 (Android O); the &&
            // short-circuits, so older versions report false without calling it.
            var isConnectable = androidVersion >= Android.OS.BuildVersionCodes.O && ScanResult.IsConnectable;
            return isConnectable;
        }

        private string GetBluetoothAddress()
        {
            return ScanResult.Device?.Address;
        }

        private int GetRawSignalStrengthInDBm()
        {
            return ScanResult.Rssi;
        }

        private int GetTransmitPowerLevelInDBm()
        {
            var transmitPowerLevel = ScanResult.ScanRecord?.TxPowerLevel;
            // 0 when there is no scan record or no power level in it.
            return transmitPowerLevel ?? 0;
        }

        private byte[] GetManufacturerData()
        {
            // Parts are grouped by company id, so several parts with the same id are merged behind
            // one id. For example, two parts for A and one for B give [A id][A data 1][A data 2][B
            // id][B data]. Only the first group's id sits where GetManufacturer and the offset
            // readers look.
            var manufacturerSpecificParts =
                from part in ScanRecordParts
                where part.Type == AdvertisementRecordType.ManufacturerSpecificData
                group part by part.GetManufacturerId();

            var manufacturerDataWithCompanyIdBuilder = new ByteArrayBuilder();
            foreach (var manufacturerSpecificPart in manufacturerSpecificParts)
            {
                manufacturerDataWithCompanyIdBuilder.Append(((short)manufacturerSpecificPart.Key).ToByteArray());
                foreach (var part in manufacturerSpecificPart)
                {
                    manufacturerDataWithCompanyIdBuilder.Append(part.GetManufacturerData());
                }
            }

            return manufacturerDataWithCompanyIdBuilder.ToByteArray();
        }

        public byte[] GetAppearanceData()
        {
            // Only the first Appearance part is used; when there is none, the result is an empty
            // array rather than null.
            var appearanceSpecificPart = ScanRecordParts.FirstOrDefault(part => part.Type == AdvertisementRecordType.Appearance);
            return appearanceSpecificPart?.Payload ?? Array.Empty<byte>();
        }
    }
}
