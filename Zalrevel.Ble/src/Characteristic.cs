/*
 * Provides the platform-independent side of a characteristic. Each operation checks the capability
 * flags, marks the device busy while it runs, delegates to the platform Native* methods and wraps
 * failures in characteristic-specific exceptions. Value and IsListening are bindable properties
 * with internal setters, so they change only through reads, notifications and descriptor
 * callbacks. Subscribing and unsubscribing finish only when those callbacks move IsListening to
 * the requested state, or when the wait times out.
 */
using System;
using System.Linq;
using Zalrevel.Helpers;
using System.Threading.Tasks;
using Zalrevel.Ble.Abstraction;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Helpers.Logging;
using Zalrevel.Ble.Specific;
using BleLoggingFlags = Zalrevel.Ble.LoggingFlags;

namespace Zalrevel.Ble
{
    public partial class Characteristic : BindableObject, ICharacteristic
    {

        public Service Service { get; }

        /// <summary>
        /// Id of <see cref="Characteristic"/>
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Name of <see cref="Characteristic"/>, if known
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Value of <see cref="Characteristic"/> obtained by reading or listening
        /// </summary>
        public byte[] Value
        {
            // An unset value reads as an empty array, never null.
            get => GetValue(Array.Empty<byte>());
            internal set
            {
                var oldValue = Value;
                // The trace is written only when SetValue reports a change.
                if (!SetValue(value))
                    return;

                this.Trace(oldValue?.ToDebugString() + " => " + value.ToDebugString(), flag: BleLoggingFlags.CharacteristicAccess);
            }
        }

        public CharacteristicAccessService AccessService { get; }

        public override string ToString()
        {
            return $"{Service.Device.DeviceType} {Service.Device.Name} > {Service.Name} > {Name} ({Id})";
        }

        /// <summary>
        /// If <see cref="Characteristic"/> can be read
        /// </summary>
        public bool IsRead { get; protected set; }

        /// <summary>
        /// Read <see cref="Value"/> of <see cref="Characteristic"/>
        /// </summary>
        public async Task<byte[]> ReadValueAsync(bool useLastValueIfPreviouslyRead = false)
        {
            // The cached value is reused only when the caller asks for it and the value is
            // non-empty. An empty cached value always triggers a native read.
            if (!IsRead)
                throw new BluetoothCharacteristicReadException(this, "is not READ");

            if (Value.Any() && useLastValueIfPreviouslyRead)
            {
                this.Trace("Using last value", flag: BleLoggingFlags.CharacteristicAccess);
                return Value;
            }

            this.Trace("Reading", flag: BleLoggingFlags.CharacteristicAccess);
            // The same label is rebuilt in the finally block, and both strings must stay identical
            // for the device to remove the busy entry.
            Service.Device.AddIsBusy($"Reading characteristic {Id}");
            try
            {
                Value = await NativeReadValueAsync();
                this.Info("Reading done " + Value.ToDebugString(), flag: BleLoggingFlags.CharacteristicAccess);
            }
            catch (Exception e)
            {
                // Every failure is wrapped in a new read exception here, including a
                // BluetoothCharacteristicReadException raised by the native layer.
                throw new BluetoothCharacteristicReadException(this, e);
            }
            finally
            {
                Service.Device.RemoveIsBusy($"Reading characteristic {Id}");
            }

            return Value;
        }

        /// <summary>
        /// If <see cref="Characteristic"/> can be written
        /// </summary>
        public bool IsWrite { get; protected set; }

        /// <summary>
        /// Write <see cref="Value"/> of <see cref="Characteristic"/>
        /// </summary>
        public async Task<bool> WriteValueAsync(byte[] value, bool rewriteEvenIfOldValueMatchesNewValue = true)
        {
            if (!IsWrite)
                throw new BluetoothCharacteristicWriteException(this, value, $"{this} is not WRITE");

            // With the default rewrite flag the write always happens.
            if (Value != value || rewriteEvenIfOldValueMatchesNewValue)
            {
                this.Trace("Writing " + value.ToDebugString(), flag: BleLoggingFlags.CharacteristicAccess);
                try
                {
                    Service.Device.AddIsBusy($"Writing characteristic {Id}");
                    var writeSucceed = await NativeWriteValueAsync(value);
                    if (!writeSucceed)
                        throw new BluetoothCharacteristicWriteException(this, value, "Native write failed");
                    this.Info("Writing done " + value.ToDebugString(), flag: BleLoggingFlags.CharacteristicAccess);
                }
                catch (BluetoothCharacteristicWriteException)
                {
                    // Write exceptions pass through unchanged so they are not wrapped twice. Any
                    // other exception is wrapped.
                    throw;
                }
                catch (Exception e)
                {
                    throw new BluetoothCharacteristicWriteException(this, value, e);
                }
                finally
                {
                    Service.Device.RemoveIsBusy($"Writing characteristic {Id}");
                }
            }
            else
            {
                this.Trace($"No need to write : {nameof(rewriteEvenIfOldValueMatchesNewValue)}={rewriteEvenIfOldValueMatchesNewValue}", flag: BleLoggingFlags.CharacteristicAccess);
            }

            // True on every path that does not throw, including when the write is skipped.
            return true;
        }

        /// <summary>
        /// If <see cref="Characteristic"/> can be subscribed to
        /// </summary>
        public bool IsNotify { get; protected set; }

        /// <summary>
        /// If <see cref="Characteristic"/> is subscribed
        /// </summary>
        public bool IsListening
        {
            get => GetValue(false);
            internal set
            {
                if (SetValue(value))
                    this.Info($"IsListening : {value}");
            }
        }

        private async Task WaitForNotificationState(bool state, int timeout = -1)
        {
            // Returns at once when IsListening already equals the requested state. Otherwise it
            // waits for the property to take that value, with -1 as the default timeout.
            if (IsListening != state)
                await WaitForPropertyToBeOfValue(nameof(IsListening), state, timeout);
        }

        /// <summary>
        /// Subscribe to <see cref="Characteristic"/> updates
        /// </summary>
        public async Task StartListeningAsync()
        {
            if (!IsNotify)
                throw new BluetoothCharacteristicSubscribeException(this, $"{this} is not NOTIFY or INDICATE");

            // An already subscribed characteristic returns without touching the device.
            if (IsListening)
            {
                this.Trace("Already listening", flag: BleLoggingFlags.CharacteristicAccess);
                return;
            }

            this.Info($"Start listening", flag: BleLoggingFlags.CharacteristicAccess);
            try
            {
                Service.Device.AddIsBusy($"Start listening characteristic {Id}");
                await NativeStartListening();
                // NativeStartListening returns before the device confirms, so this 30 000 ms wait
                // on IsListening is what detects success or a timeout.
                await WaitForNotificationState(true, 30000);
            }
            catch (BluetoothCharacteristicSubscribeException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BluetoothCharacteristicSubscribeException(this, e);
            }
            finally
            {
                Service.Device.RemoveIsBusy($"Start listening characteristic {Id}");
            }
        }

        /// <summary>
        /// Unsubscribe from <see cref="Characteristic"/> updates
        /// </summary>
        public async Task StopListeningAsync()
        {
            if (!IsNotify)
                throw new BluetoothCharacteristicUnsubscribeException(this, $"{this} is not NOTIFY or INDICATE");

            if (!IsListening)
            {
                this.Trace("Already not listening", flag: BleLoggingFlags.CharacteristicAccess);
                return;
            }

            this.Info($"Stop listening", flag: BleLoggingFlags.CharacteristicAccess);
            try
            {
                Service.Device.AddIsBusy($"Stop listening characteristic {Id}");
                await NativeStopListening();
                // The descriptor write has only been sent at this point, so IsListening must
                // become false within 30 000 ms for the call to succeed.
                await WaitForNotificationState(false, 30000);
            }
            catch (BluetoothCharacteristicUnsubscribeException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new BluetoothCharacteristicUnsubscribeException(this, e);
            }
            finally
            {
                Service.Device.RemoveIsBusy($"Stop listening characteristic {Id}");
            }
        }

        /// <summary>
        /// True from the moment a native read creates its completion source until that read's
        /// finally block clears it. IsWriting works the same way for writes.
        /// </summary>
        public bool IsReading => ReadValueTcs != null;
        public bool IsWriting => WriteValueTcs != null;
    }
}
