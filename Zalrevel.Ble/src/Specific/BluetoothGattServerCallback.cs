/*
 * Relays GATT server events, which remote centrals cause against the local server, to the shared
 * Broadcaster. The BluetoothDevice argument is used by no handler, so events from every remote
 * device arrive at one receiver without being told apart. Handlers that carry a GattStatus first
 * raise OnBluetoothError when the status is not success, and still forward the event afterwards.
 * This way the receiver sees the error before the event it belongs to.
 */
using System;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Specific;

public class BluetoothGattServerCallback : Android.Bluetooth.BluetoothGattServerCallback, ILoggableObject
{
	public override void OnMtuChanged(BluetoothDevice device, int mtu)
	{
		this.Trace($"Mtu changed, mtu : {mtu}", "BluetoothNative", "OnMtuChanged");
		Broadcaster.Instance.OnMtuChanged(mtu);
	}

	public override void OnExecuteWrite(BluetoothDevice device, int requestId, bool execute)
	{
		this.Trace($"Execute write, requestId : {requestId}, execute : {execute}", "BluetoothNative", "OnExecuteWrite");
		Broadcaster.Instance.OnExecuteWrite(requestId, execute);
	}

	public override void OnNotificationSent(BluetoothDevice device, GattStatus status)
	{
		this.Trace($"Notification sent, status : {status}", "BluetoothNative", "OnNotificationSent");
		// A failed notification is reported as an error and then still signalled as sent, so
		// anything waiting on OnNotificationSent is not left waiting.
		if (status != 0)
		{
			Broadcaster.Instance.OnBluetoothError(((GattCallbackStatus)status).ToBluetoothStatus());
		}
		Broadcaster.Instance.OnNotificationSent();
	}

	public override void OnPhyRead(BluetoothDevice device, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status)
	{
		this.Trace($"Phy read, status : {status}, txPhy : {txPhy}, rxPhy : {rxPhy}", "BluetoothNative", "OnPhyRead");
		if (status != 0)
		{
			Broadcaster.Instance.OnBluetoothError(((GattCallbackStatus)status).ToBluetoothStatus());
		}
		Broadcaster.Instance.OnPhyRead(txPhy, rxPhy);
	}

	public override void OnPhyUpdate(BluetoothDevice device, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status)
	{
		this.Trace($"Phy updated, status : {status}, txPhy : {txPhy}, rxPhy : {rxPhy}", "BluetoothNative", "OnPhyUpdate");
		if (status != 0)
		{
			Broadcaster.Instance.OnBluetoothError(((GattCallbackStatus)status).ToBluetoothStatus());
		}
		Broadcaster.Instance.OnPhyUpdate(txPhy, rxPhy);
	}

	public override void OnServiceAdded(GattStatus status, BluetoothGattService service)
	{
		// The service is forwarded even when adding it failed, so the receiver gets the error
		// first and then the service it concerns.
		this.Trace($"Service added, status : {status}, service : {service?.Uuid}", "BluetoothNative", "OnServiceAdded");
		if (status != 0)
		{
			Broadcaster.Instance.OnBluetoothError(((GattCallbackStatus)status).ToBluetoothStatus());
		}
		Broadcaster.Instance.OnServiceAdded(service);
	}

	/// <summary>
	/// Both arguments are passed through as ProfileState values, with no status check or mapping
	/// here.
	/// </summary>
	public override void OnConnectionStateChange(BluetoothDevice device, ProfileState status, ProfileState newState)
	{
		this.Trace($"State changed, status : {status}, newState : {newState}", "BluetoothNative", "OnConnectionStateChange");
		Broadcaster.Instance.OnConnectionStateChange(status, newState);
	}

	/// <summary>
	/// The offset is passed through unchanged, so the receiver must answer reads of long values
	/// from that position.
	/// </summary>
	public override void OnCharacteristicReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattCharacteristic characteristic)
	{
		this.Trace($"Characteristic read, characteristic : {characteristic?.Uuid}, requestId : {requestId}", "BluetoothNative", "OnCharacteristicReadRequest");
		Broadcaster.Instance.OnCharacteristicReadRequest(requestId, offset, characteristic);
	}

	public override void OnCharacteristicWriteRequest(BluetoothDevice device, int requestId, BluetoothGattCharacteristic characteristic, bool preparedWrite, bool responseNeeded, int offset, byte[] value)
	{
		this.Trace($"Characteristic written, characteristic : {characteristic?.Uuid}, requestId : {requestId}, data : {value?.ToDebugString()}, preparedWrite : {preparedWrite}, responseNeeded : {responseNeeded}", "BluetoothNative", "OnCharacteristicWriteRequest");
		// A null payload is replaced by an empty array, so the Broadcaster never receives null
		// data. The trace above still shows the original null as empty text.
		Broadcaster.Instance.OnCharacteristicWriteRequest(requestId, characteristic, preparedWrite, responseNeeded, offset, value ?? Array.Empty<byte>());
	}

	public override void OnDescriptorReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattDescriptor descriptor)
	{
		this.Trace($"Descriptor read, descriptor : {descriptor?.Uuid}, requestId : {requestId}", "BluetoothNative", "OnDescriptorReadRequest");
		Broadcaster.Instance.OnDescriptorReadRequest(requestId, offset, descriptor);
	}

	public override void OnDescriptorWriteRequest(BluetoothDevice device, int requestId, BluetoothGattDescriptor descriptor, bool preparedWrite, bool responseNeeded, int offset, byte[] value)
	{
		this.Trace($"Descriptor written, descriptor : {descriptor?.Uuid}, requestId : {requestId}, data : {value?.ToDebugString()}, preparedWrite : {preparedWrite}, responseNeeded : {responseNeeded}", "BluetoothNative", "OnDescriptorWriteRequest");
		// The same null-to-empty replacement as for characteristic writes. Prepared writes are
		// only flagged here and are later committed or cancelled through OnExecuteWrite.
		Broadcaster.Instance.OnDescriptorWriteRequest(requestId, descriptor, preparedWrite, responseNeeded, offset, value ?? Array.Empty<byte>());
	}
}
