/*
 * Receives Android GATT callbacks and routes them to the library's own objects. A characteristic
 * change is resolved step by step through Scanner.Instance to a device, then that device's
 * service, then the service's characteristic wrapper, which gets the native characteristic. A
 * connection state change only needs the device step. Whenever a lookup returns null, an error is
 * logged on the closest object found so far and the callback ends. Both classes are singletons
 * with private constructors; the dummy variant only traces characteristic changes and routes
 * nothing.
 */
using System.Runtime.CompilerServices;
using Android.Bluetooth;
using Android.Runtime;
using Java.Util;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.Specific
{
    public class BluetoothGattCallbackImplementation : BluetoothGattCallback, ILoggableObject
    {
        /// <summary>
        /// Single shared instance, so every connection uses the same callback object and routing
        /// relies on the lookups rather than on per-device state.
        /// </summary>
        public static readonly BluetoothGattCallbackImplementation Instance = new BluetoothGattCallbackImplementation();

        private BluetoothGattCallbackImplementation() {}

        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            this.Trace($"Characteristic changed, characteristic : {characteristic?.Uuid}", "BluetoothNative");

            // Null-conditionals keep a null gatt or device from throwing here; whatever the lookup
            // returns for it is then handled by the null check below.
            var device = Scanner.Instance.GetDeviceOrDefault(gatt?.Device);

            if (device is null)
            {
                this.Error("OnCharacteristicChanged : Failed to find a Device for " + gatt?.Device?.Address);
                return;
            }

            var service = device.GetServiceOrDefault(characteristic?.Service);

            if (service is null)
            {
                device.Error($"OnCharacteristicChanged : Failed to find a Service for {characteristic?.Service?.Uuid?.ToGuid()}");
                return;
            }

            var specific = service.GetCharacteristicOrDefault(characteristic);

            if (specific is null)
            {
                service.Error($"OnCharacteristicChanged : Failed to find a Service for {characteristic?.Uuid?.ToGuid()}");
                return;
            }

            // Reached only once device, service and characteristic wrapper have all been found;
            // the native characteristic is handed on unchanged.
            specific.OnCharacteristicChanged(characteristic);

        }

        public override void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState)
        {
            this.Trace($"Connection state changed : {newState} , status : {status}", "BluetoothNative");

            var device = Scanner.Instance.GetDeviceOrDefault(gatt?.Device);

            if (device is null)
            {
                this.Error("OnConnectionStateChange : Failed to find a Device for " + gatt?.Device?.Address);
                return;
            }

            // New state and status are forwarded as received; the device object decides how to
            // react to them.
            device.OnConnectionStateChange(newState, status);
        }
    }

    /// <summary>
    /// Callback that traces characteristic changes and does nothing else, with no lookup or
    /// forwarding.
    /// </summary>
    public class DummyBluetoothGattCallbackImplementation : BluetoothGattCallback, ILoggableObject
    {
        public static readonly DummyBluetoothGattCallbackImplementation Instance = new DummyBluetoothGattCallbackImplementation();

        private DummyBluetoothGattCallbackImplementation() { }

        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            this.Trace($"Characteristic changed, characteristic : {characteristic?.Uuid}", "BluetoothNative");
        }
    }
}
