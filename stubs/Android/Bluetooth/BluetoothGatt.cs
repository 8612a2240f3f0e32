// Stand-in of Android.Bluetooth.BluetoothGatt (Mono.Android): the phone's GATT client connection to a
// simulated manikin. As on Android, each operation returns whether it could be started, and its result
// comes later through the callback; callbacks of one connection arrive one after another, off the
// caller's thread. Once closed, a connection reports nothing more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed class BluetoothGatt : Java.Lang.Object
    {
        /// <summary>
        /// The status Android reports when no connection could be made (GATT_ERROR).
        /// </summary>
        private const GattStatus ConnectionFailed = (GattStatus)133;

        /// <summary>
        /// The status Android reports when the device stopped answering (GATT_CONN_TIMEOUT).
        /// </summary>
        private const GattStatus ConnectionTimeout = (GattStatus)8;

        private readonly BluetoothAdapter _adapter;
        private readonly BluetoothGattCallback _callback;
        private readonly SimulatedManikin _manikin;
        private readonly object _lock = new();
        private Task _callbacks = Task.CompletedTask;
        private List<BluetoothGattService> _services = new();
        private bool _closed;

        internal BluetoothGatt(BluetoothAdapter adapter, BluetoothDevice device, BluetoothGattCallback callback, SimulatedManikin manikin)
        {
            _adapter = adapter;
            Device = device;
            _callback = callback;
            _manikin = manikin;
            _adapter.Register(this);
        }

        public BluetoothDevice Device { get; }

        internal ProfileState State { get; private set; } = ProfileState.Disconnected;

        private bool IsConnected => State == ProfileState.Connected && !_closed;

        /// <summary>
        /// Empty until services have been discovered.
        /// </summary>
        public IList<BluetoothGattService> Services
        {
            get
            {
                lock (_lock) return _services.ToList();
            }
        }

        internal void Connect()
        {
            State = ProfileState.Connecting;
            Post(callback =>
            {
                if (_manikin == null || _manikin.IsRestarting)
                {
                    State = ProfileState.Disconnected;
                    callback.OnConnectionStateChange(this, ConnectionFailed, ProfileState.Disconnected);
                    return;
                }

                _manikin.Connect(this);
                State = ProfileState.Connected;
                callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected);
            });
        }

        public void Disconnect()
        {
            if (State == ProfileState.Disconnected || _closed) return;

            State = ProfileState.Disconnecting;
            Post(callback =>
            {
                _manikin?.Disconnect(this);
                State = ProfileState.Disconnected;
                callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected);
            });
        }

        /// <summary>
        /// The manikin dropped the link (switched off or out of range).
        /// </summary>
        internal void OnLinkLost()
        {
            if (State != ProfileState.Connected) return;

            State = ProfileState.Disconnected;
            Post(callback => callback.OnConnectionStateChange(this, ConnectionTimeout, ProfileState.Disconnected));
        }

        public void Close()
        {
            _closed = true;
            _manikin?.Disconnect(this);
            State = ProfileState.Disconnected;
            _adapter.Unregister(this);
        }

        /// <summary>
        /// Hidden on Android and reached by reflection: forgets the cached services, so the next
        /// discovery reads them from the device again.
        /// </summary>
        private bool refresh()
        {
            lock (_lock) _services = new List<BluetoothGattService>();
            return true;
        }

        public bool DiscoverServices()
        {
            if (!IsConnected) return false;

            Post(callback =>
            {
                lock (_lock)
                {
                    if (!_services.Any()) _services = BuildServices();
                }

                callback.OnServicesDiscovered(this, GattStatus.Success);
            });
            return true;
        }

        /// <summary>
        /// One service object, with one UUID object, per service instance of the manikin.
        /// </summary>
        private List<BluetoothGattService> BuildServices()
        {
            var services = new List<BluetoothGattService>();
            var handle = 1;
            foreach (var group in _manikin.Attributes.GroupBy(a => (a.ServiceId, a.ServiceInstance)))
            {
                var service = new BluetoothGattService(UUID.FromString(group.Key.ServiceId.ToString()), handle++);
                foreach (var attribute in group)
                {
                    service.Add(new BluetoothGattCharacteristic(service, attribute));
                    handle += 2;
                }

                services.Add(service);
            }

            return services;
        }

        public bool ReadCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            if (!IsConnected || characteristic?.Remote == null || !characteristic.Properties.HasFlag(GattProperty.Read)) return false;

            Post(callback =>
            {
                characteristic.SetValue(_manikin.Read(characteristic.Remote));
                callback.OnCharacteristicRead(this, characteristic, GattStatus.Success);
            });
            return true;
        }

        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            if (!IsConnected || characteristic?.Remote == null) return false;
            if (!characteristic.Properties.HasFlag(GattProperty.Write) && !characteristic.Properties.HasFlag(GattProperty.WriteNoResponse)) return false;

            var value = characteristic.GetValue() ?? Array.Empty<byte>();
            var withResponse = characteristic.WriteType != GattWriteType.NoResponse;
            Post(callback =>
            {
                if (withResponse) callback.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
                _manikin.Write(characteristic.Remote, value);
            });
            return true;
        }

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            if (_closed || characteristic == null) return false;

            characteristic.NotificationsEnabled = enable;
            return true;
        }

        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            if (!IsConnected || descriptor == null) return false;

            var value = descriptor.GetValue() ?? Array.Empty<byte>();
            Post(callback =>
            {
                descriptor.WrittenValue = value;
                callback.OnDescriptorWrite(this, descriptor, GattStatus.Success);
            });
            return true;
        }

        public bool ReadRemoteRssi()
        {
            if (!IsConnected) return false;

            Post(callback => callback.OnReadRemoteRssi(this, _manikin.Rssi, GattStatus.Success));
            return true;
        }

        /// <summary>
        /// A value sent by the manikin reaches the app only if the app enabled it on both ends: locally
        /// and in the characteristic's client configuration descriptor on the manikin.
        /// </summary>
        internal void OnNotification(SimulatedManikin.Attribute attribute, byte[] value)
        {
            BluetoothGattCharacteristic characteristic;
            lock (_lock)
            {
                characteristic = _services.SelectMany(s => s.Characteristics).FirstOrDefault(c => c.Remote == attribute);
            }

            if (characteristic == null || !characteristic.NotificationsEnabled || !characteristic.IsSubscribedOnDevice) return;

            Post(callback =>
            {
                characteristic.SetValue(value);
                callback.OnCharacteristicChanged(this, characteristic);
            });
        }

        private void Post(Action<BluetoothGattCallback> action)
        {
            lock (_lock)
            {
                _callbacks = _callbacks.ContinueWith(_ =>
                {
                    if (_closed) return;
                    try
                    {
                        action(_callback);
                    }
                    catch (Exception exception)
                    {
                        AndroidEnvironment.Raise(this, exception);
                    }
                }, TaskScheduler.Default);
            }
        }
    }
}
