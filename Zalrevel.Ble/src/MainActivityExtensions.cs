/*
 * Keeps the paired flag of the scanner's known devices in step with Android bond-state broadcasts
 * while an activity is resumed. OnResume builds a receiver and a bond-state filter and registers
 * them on the activity. OnPause unregisters and disposes both. The two share static fields, so
 * each OnPause must pair with the OnResume that came before it.
 */
using Android.App;
using Android.Content;
using Android.Bluetooth;
using Java.Lang;
using Object = Java.Lang.Object;

// ReSharper disable once CheckNamespace
namespace Zalrevel.Ble {
	public static class MainActivityExtensions {
		private static IntentFilter _intentFilter;
		private static BroadcastReceiver _bondStateChangedBroadcastReceiver;

		public static void OnResume(Activity mainActivity) {
			_intentFilter = new IntentFilter(BluetoothDevice.ActionBondStateChanged);
			_bondStateChangedBroadcastReceiver = new BondStateChangedBroadcastReceiver();
			mainActivity.RegisterReceiver(_bondStateChangedBroadcastReceiver, _intentFilter);
		}

		public static void OnPause(Activity mainActivity) {
			// A null receiver means nothing is registered, so returning here avoids unregistering
			// a receiver the activity never got.
			if (_bondStateChangedBroadcastReceiver == null)
				return;

			mainActivity.UnregisterReceiver(_bondStateChangedBroadcastReceiver);
			_intentFilter?.Dispose();
			_bondStateChangedBroadcastReceiver.Dispose();
			_intentFilter = null;
			_bondStateChangedBroadcastReceiver = null;
		}

		[BroadcastReceiver(Enabled = true)]
		private class BondStateChangedBroadcastReceiver : BroadcastReceiver {
			public override void OnReceive(Context context, Intent intent) {
				if (intent?.Action != BluetoothDevice.ActionBondStateChanged) return;

				if (!(intent.GetParcelableExtra(BluetoothDevice.ExtraDevice) is BluetoothDevice bluetoothDevice))
					return;

				// The scanner's devices are matched by address, and broadcasts for devices it does
				// not hold are ignored.
				var device = Scanner.Instance.GetDeviceOrDefault(bluetoothDevice.Address);

				if (device == null)
					return;

				// Any state other than bonded, including bonding, marks the device unpaired.
				device.IsPaired = bluetoothDevice.BondState == Bond.Bonded; // #EP-561 + #NERDAPPS-590
			}
		}
	}
}
