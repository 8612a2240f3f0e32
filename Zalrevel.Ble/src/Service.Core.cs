/*
 * Android half of Service: it wraps a native GATT service and fills the shared characteristic list
 * from the native characteristics. A native and a shared entry are matched by the native UUID
 * turned into a Guid.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;
using static Zalrevel.Ble.LoggingFlags;

namespace Zalrevel.Ble {
	public partial class Service {
		public Service(Device device, BluetoothGattService bluetoothGattService) : this(device, GuidExtensions.ToGuid(bluetoothGattService.Uuid)) {
			BluetoothGattService = bluetoothGattService;
		}

		public BluetoothGattService BluetoothGattService { get; }

		protected async Task NativeExploreCharacteristicsAsync() {
			await Task.Delay(50); // this is added due to exceptions noted when we attempt to explore immediately (without delay) after the android broadcast

			var bluetoothGattCharacteristics = BluetoothGattService.Characteristics;

			// The match test pairs entries whose ids agree, and a null native entry never matches;
			// the factory builds a Characteristic for a native entry and traces it as discovered.
			Characteristics.UpdateFrom(
				bluetoothGattCharacteristics,
				(native, shared) => native != null && GuidExtensions.ToGuid(native.Uuid) == shared.Id,
				native => {
					var characteristic = new Characteristic(this, native);
					characteristic.Trace("Discovered", nameof(ServiceAndCharacteristicsExploration), nameof(NativeExploreCharacteristicsAsync));
					return characteristic;
				}
			);
		}

		public Characteristic GetCharacteristicOrDefault(BluetoothGattCharacteristic native) {
			// SingleOrDefault returns null when nothing matches, including for a null native, and
			// throws when two characteristics share the UUID.
			return Characteristics.SingleOrDefault(shared => native != null && native.Uuid.ToGuid() == shared.Id);
		}
	}
}
