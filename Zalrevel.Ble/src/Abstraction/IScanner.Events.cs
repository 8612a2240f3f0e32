/*
 * Declares the scanner's notification events. Appearance, disappearance, connection, disconnection
 * and unexpected disconnection each carry the Device; connection-state changes carry a
 * ConnectionState and Bluetooth errors carry a BluetoothStatus.
 */
using System;
using Zalrevel.Ble.Abstraction.Extensions;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Abstraction;

public partial interface IScanner
{
    event EventHandler<Device> DeviceAppeared;
    event EventHandler<Device> DeviceDisappeared;

    event EventHandler<Device> DeviceConnected;
    event EventHandler<Device> DeviceDisconnected;

    event EventHandler<Device> UnexpectedDisconnection;
    event EventHandler<ConnectionState> DeviceConnectionStateChanged;
    event EventHandler<BluetoothStatus> BluetoothError;
}
