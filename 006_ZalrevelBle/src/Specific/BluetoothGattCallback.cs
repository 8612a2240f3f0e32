using System;
using Android.Bluetooth;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Specific;

/// <summary>
/// Client-side GATT callback that resolves the platform device to a known library device before
/// forwarding events.
/// </summary>
public class BluetoothGattCallback : Android.Bluetooth.BluetoothGattCallback, ILoggableObject
{
	public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
	{
		this.Trace($"Characteristic changed, characteristic : {characteristic?.Uuid}", "BluetoothNative", "OnCharacteristicChanged");
		// Events for devices the scanner does not know are logged and dropped, so the lookup must
		// happen before any forwarding.
		Device device = Scanner.Instance.GetDeviceOrDefault(gatt?.Device);
		if (device == null)
		{
			this.Error("OnCharacteristicChanged : Failed to find a Device for " + gatt?.Device?.Address, "NoFlag", null, "OnCharacteristicChanged");
			return;
		}
		// Lookup goes device, then service, then characteristic; each miss is logged on the
		// nearest object found and stops the event.
		Service serviceOrDefault = device.GetServiceOrDefault(characteristic?.Service);
		if (serviceOrDefault == null)
		{
			ILoggableObject loggableObject = device;
			string text = "OnCharacteristicChanged : Failed to find a Service for {0}";
			Guid? guid = characteristic?.Service?.Uuid?.ToGuid();
			loggableObject.Error(string.Format(text, guid), "NoFlag", null, "OnCharacteristicChanged");
			return;
		}
		Characteristic knownCharacteristic = serviceOrDefault.GetCharacteristicOrDefault(characteristic);
		if (knownCharacteristic == null)
		{
			Service service = serviceOrDefault;
			string text2 = "OnCharacteristicChanged : Failed to find a Characteristic for {0}";
			Guid? guid2 = characteristic?.Uuid?.ToGuid();
			service.Error(string.Format(text2, guid2), "NoFlag", null, "OnCharacteristicChanged");
		}
		else
		{
			// Only a characteristic the library already knows receives the new value.
			knownCharacteristic.OnCharacteristicChanged(characteristic);
		}
	}

	public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
	{
		this.Trace($"Connection state changed : {newState} , status : {status}", "BluetoothNative", "OnConnectionStateChange");
		// A connection change for an unknown device is logged only; no state is updated anywhere.
		Device deviceOrDefault = Scanner.Instance.GetDeviceOrDefault(gatt?.Device);
		if (deviceOrDefault == null)
		{
			this.Error("OnConnectionStateChange : Failed to find a Device for " + gatt?.Device?.Address, "NoFlag", null, "OnConnectionStateChange");
		}
		else
		{
			deviceOrDefault.OnConnectionStateChange(newState, status);
		}
	}
}
