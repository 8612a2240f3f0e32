/*
 * Receives the platform's results for starting BLE advertising. It traces either the settings in
 * effect (mode, connectability and transmit power) or the failure code with its numeric value,
 * then hands the result to the shared Broadcaster instance.
 */
using Android.Bluetooth.LE;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Specific;

public class AdvertiserLifecycleEventsListener : AdvertiseCallback, ILoggableObject
{
	public override void OnStartSuccess(AdvertiseSettings settingsInEffect)
	{
		this.Trace($"Advertisement Started, Mode : {settingsInEffect.Mode}, IsConnectable : {settingsInEffect.IsConnectable}, TxPowerLevel : {settingsInEffect.TxPowerLevel}", "BluetoothNative", "OnStartSuccess");
		Broadcaster.Instance.OnStartSuccess(settingsInEffect);
	}

	public override void OnStartFailure(AdvertiseFailure errorCode)
	{
		this.Trace($"Failed to start BLE advertising, {errorCode} ({(int)errorCode})", "BluetoothNative", "OnStartFailure");
		Broadcaster.Instance.OnStartFailure(errorCode);
	}
}
