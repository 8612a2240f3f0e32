/*
 * A GATT client callback that only traces characteristic change notifications. Every other event
 * keeps the base class behavior, and nothing is forwarded to the library's model.
 */
using Android.Bluetooth;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Specific;

public class DummyBluetoothGattCallback : Android.Bluetooth.BluetoothGattCallback, ILoggableObject
{
	public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
	{
		this.Trace($"Characteristic changed, characteristic : {characteristic?.Uuid}", "BluetoothNative", "OnCharacteristicChanged");
	}
}
