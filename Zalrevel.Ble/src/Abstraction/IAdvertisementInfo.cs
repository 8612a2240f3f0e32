/*
 * Read-only, change-notifying, loggable view of one received BLE advertisement: when it arrived,
 * the sender's name and address, the advertised service GUIDs, connectability, signal and transmit
 * power, the manufacturer payload, and device classification.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Zalrevel.Ble.AdvertisementInfos;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Abstraction
{
    // KEEP THIS ONE PUBLIC: bluetooth project needs this
    public interface IAdvertisementInfo : ILoggableObject, INotifyPropertyChanged
    {
        DateTime DateReceived { get; }
        string DeviceName { get; }
        ObservableCollection<Guid> ServicesGuids { get; }
        bool IsConnectable { get; }

        /// <summary>
        /// Both power readings are whole dBm values.
        /// </summary>
        int RawSignalStrengthInDBm { get; }
        int TransmitPowerLevelInDBm { get; }

        string BluetoothAddress { get; }

        byte[] ManufacturerData { get; }
        ManufacturerIdConstants Manufacturer { get; }
        int ManufacturerId { get; }

        /// <summary>
        /// The DeviceType enum is exposed alongside its raw short id.
        /// </summary>
        ZalrevelDeviceType DeviceType { get; }
        short DeviceTypeId { get; }

        ZalrevelDeviceStatus DeviceStatus { get; }

        ExtendedAdvertisementInfo ExtendedAdvertisementInfo { get; }
    }
}
