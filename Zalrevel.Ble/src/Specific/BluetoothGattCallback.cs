/*
 * Routes GATT client events from the platform to the library's own model. Each event is traced and
 * then resolved through the shared Scanner: the device that owns the connection first, then the
 * matching Service, then the Characteristic. The event is forwarded only when the object it
 * targets is found. When a lookup fails, the error is logged on the nearest object that was found,
 * and the event goes nowhere else. Descriptor events are resolved through the descriptor's owning
 * characteristic.
 */
using System;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Specific;

public class BluetoothGattCallback : Android.Bluetooth.BluetoothGattCallback, ILoggableObject
{
	/// <summary>
	/// Notifications carry no status, so this handler walks the device, service and characteristic
	/// lookup itself instead of using the status-reporting helpers below.
	/// </summary>
	public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
	{
		this.Trace($"Characteristic changed, characteristic : {characteristic?.Uuid}", "BluetoothNative", "OnCharacteristicChanged");
		Device device = Scanner.Instance.GetDeviceOrDefault(gatt?.Device);
		if (device == null)
		{
			this.Error("OnCharacteristicChanged : Failed to find a Device for " + gatt?.Device?.Address, "NoFlag", null, "OnCharacteristicChanged");
			return;
		}
		// The service is matched through the platform characteristic's owning service. A missing
		// service is logged on the device, because that is the deepest level that resolved.
		Service serviceOrDefault = device.GetServiceOrDefault(characteristic?.Service);
		if (serviceOrDefault == null)
		{
			ILoggableObject loggableObject = device;
			string text = "OnCharacteristicChanged : Failed to find a Service for {0}";
			Guid? guid = characteristic?.Service?.Uuid?.ToGuid();
			loggableObject.Error(string.Format(text, guid), "NoFlag", null, "OnCharacteristicChanged");
			return;
		}
		// A missing characteristic is logged on the service it was searched in, and the
		// notification is dropped.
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
			knownCharacteristic.OnCharacteristicChanged(characteristic);
		}
	}

	/// <summary>
	/// The status goes straight to the device together with the new state, rather than through the
	/// helper that raises OnBluetoothError. This means a failed connection change is reported only
	/// once.
	/// </summary>
	public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
	{
		this.Trace($"Connection state changed : {newState} , status : {status}", "BluetoothNative", "OnConnectionStateChange");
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

	public override void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status)
	{
		this.Trace($"Services discovered, status : {status}", "BluetoothNative", "OnServicesDiscovered");
		// The helper has already reported a non-zero status, so the device still gets the
		// discovery event afterwards.
		Device device = GetDeviceOrDefault(gatt, status, "OnServicesDiscovered");
		device?.OnServicesDiscovered();
	}

	public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
	{
		this.Trace($"Characteristic read, characteristic : {characteristic?.Uuid}, status : {status}", "BluetoothNative", "OnCharacteristicRead");
		GetCharacteristicOrDefault(gatt, characteristic, status, "OnCharacteristicRead")?.OnCharacteristicRead(characteristic);
	}

	public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status)
	{
		this.Trace($"Characteristic written, characteristic : {characteristic?.Uuid}, status : {status}", "BluetoothNative", "OnCharacteristicWrite");
		GetCharacteristicOrDefault(gatt, characteristic, status, "OnCharacteristicWrite")?.OnCharacteristicWrite(characteristic);
	}

	public override void OnDescriptorRead(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
	{
		this.Trace($"Descriptor read, descriptor : {descriptor?.Uuid}, status : {status}", "BluetoothNative", "OnDescriptorRead");
		// Descriptors are resolved through the characteristic they belong to. A descriptor whose
		// Characteristic is null therefore fails the service lookup, and the event is logged
		// instead of forwarded.
		GetCharacteristicOrDefault(gatt, descriptor?.Characteristic, status, "OnDescriptorRead")?.OnDescriptorRead(descriptor);
	}

	public override void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status)
	{
		this.Trace($"Descriptor written, descriptor : {descriptor?.Uuid}, status : {status}", "BluetoothNative", "OnDescriptorWrite");
		GetCharacteristicOrDefault(gatt, descriptor?.Characteristic, status, "OnDescriptorWrite")?.OnDescriptorWrite(descriptor);
	}

	public override void OnReadRemoteRssi(BluetoothGatt gatt, int rssi, GattStatus status)
	{
		this.Trace($"Remote RSSI read, rssi : {rssi}, status : {status}", "BluetoothNative", "OnReadRemoteRssi");
		GetDeviceOrDefault(gatt, status, "OnReadRemoteRssi")?.OnReadRemoteRssi(rssi);
	}

	public override void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status)
	{
		this.Trace($"Mtu changed, mtu : {mtu}, status : {status}", "BluetoothNative", "OnMtuChanged");
		GetDeviceOrDefault(gatt, status, "OnMtuChanged")?.OnMtuChanged(mtu);
	}

	public override void OnPhyRead(BluetoothGatt gatt, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status)
	{
		this.Trace($"Phy read, status : {status}, txPhy : {txPhy}, rxPhy : {rxPhy}", "BluetoothNative", "OnPhyRead");
		GetDeviceOrDefault(gatt, status, "OnPhyRead")?.OnPhyRead(txPhy, rxPhy);
	}

	public override void OnPhyUpdate(BluetoothGatt gatt, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status)
	{
		this.Trace($"Phy updated, status : {status}, txPhy : {txPhy}, rxPhy : {rxPhy}", "BluetoothNative", "OnPhyUpdate");
		GetDeviceOrDefault(gatt, status, "OnPhyUpdate")?.OnPhyUpdate(txPhy, rxPhy);
	}

	public override void OnReliableWriteCompleted(BluetoothGatt gatt, GattStatus status)
	{
		this.Trace($"Reliable write completed, status : {status}", "BluetoothNative", "OnReliableWriteCompleted");
		GetDeviceOrDefault(gatt, status, "OnReliableWriteCompleted")?.OnReliableWriteCompleted();
	}

	/// <summary>
	/// As for OnCharacteristicChanged, events of unknown devices are logged and dropped. A
	/// non-zero status is reported as an error first, but the event itself is still forwarded.
	/// </summary>
	private Device GetDeviceOrDefault(BluetoothGatt gatt, GattStatus status, string callerFunction)
	{
		Device device = Scanner.Instance.GetDeviceOrDefault(gatt?.Device);
		if (device == null)
		{
			this.Error(callerFunction + " : Failed to find a Device for " + gatt?.Device?.Address, "NoFlag", null, callerFunction);
			return null;
		}
		// Comparing the enum with the literal 0 tests for the success value. Any other value is
		// cast to GattCallbackStatus so that ErrorExtensions can map it.
		if (status != 0)
		{
			device.OnBluetoothError(((GattCallbackStatus)status).ToBluetoothStatus());
		}
		return device;
	}

	/// <summary>
	/// Returns null when the device, service or characteristic is unknown, and logs only at the
	/// first level that failed. The status error has already been raised on the device before the
	/// service lookup, so it is reported even when the characteristic is never found.
	/// </summary>
	private Characteristic GetCharacteristicOrDefault(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status, string callerFunction)
	{
		Device device = GetDeviceOrDefault(gatt, status, callerFunction);
		// If the device is null, the null-conditional leaves service null. Neither error branch
		// below fires, so an unknown device is logged just once, by GetDeviceOrDefault.
		Service service = device?.GetServiceOrDefault(characteristic?.Service);
		if (device != null && service == null)
		{
			device.Error($"{callerFunction} : Failed to find a Service for {characteristic?.Service?.Uuid?.ToGuid()}", "NoFlag", null, callerFunction);
			return null;
		}
		Characteristic knownCharacteristic = service?.GetCharacteristicOrDefault(characteristic);
		// The service check keeps this error from firing when the lookup already stopped at the
		// device level.
		if (service != null && knownCharacteristic == null)
		{
			service.Error($"{callerFunction} : Failed to find a Characteristic for {characteristic?.Uuid?.ToGuid()}", "NoFlag", null, callerFunction);
		}
		return knownCharacteristic;
	}
}
