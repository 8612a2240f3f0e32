/*
 * Typed access to one GATT characteristic across any number of devices. Each operation resolves
 * the device's Characteristic through GetCharacteristicAsync and converts between T and bytes with
 * the subclass's ToBytes and FromBytes. Subscriptions live in one list of characteristic–listener
 * pairs. Subscribe and unsubscribe edit that list first and then call UpdateListeningStateAsync,
 * which starts or stops notifications to match and attaches the handler that passes Value changes
 * to the listeners. Can* methods return false on any error, ReadAsync and WriteAsync throw, and
 * the Try* variants retry before returning a default or throwing an AggregateException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zalrevel.Ble.Abstraction;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.CharacteristicAccess
{
    public abstract partial class CharacteristicAccessService<T> : CharacteristicAccessService, ILoggableObject
    {
        /// <summary>
        /// Shared by every device: entries for different devices sit side by side and are told
        /// apart through characteristic.Service.Device.
        /// </summary>
        private readonly List<(Characteristic characteristic, OnNotificationReceived onNotificationListener)> _listeners =
            new List<(Characteristic characteristic, OnNotificationReceived onNotificationListener)>();

        /// <summary>
        /// Count of one, so only one UpdateListeningStateAsync call can start or stop notifications
        /// at a time.
        /// </summary>
        private readonly SemaphoreSlim _subscriptionSemaphoreSlim = new SemaphoreSlim(1);

        /// <summary>
        /// Subclasses supply the T-to-bytes mapping used by every read, write and notification.
        /// </summary>
        internal abstract byte[] ToBytes(T input);
        internal abstract T FromBytes(byte[] value);

        public CharacteristicAccessService(Guid characteristicId, string name) : base(characteristicId, name)
        {
        }

        public override Type ValueType => typeof(T);

        #region Subscription Handling
        public delegate void OnNotificationReceived(T newValue);

        /// <summary>
        /// A null characteristic or any exception counts as not listenable.
        /// </summary>
        public async Task<bool> CanListenAsync(Device device)
        {
            try
            {
                var characteristic = await GetCharacteristicAsync(device);
                return characteristic?.IsNotify ?? false;
            }
            catch (Exception e)
            {
                this.Warn(e.Message, nameof(CharacteristicAccess));
                return false;
            }
        }

        public async Task<bool> IsSubscribedAsync(Device device, OnNotificationReceived listener)
        {
            var characteristic = await GetCharacteristicAsync(device);
            // Delegate equality matches the same method on the same target, so an equivalent
            // lambda passed again may not be recognised as already subscribed.
            return _listeners.Any(tuple => (tuple.characteristic?.Equals(characteristic) ?? false) && tuple.onNotificationListener == listener);
        }

        public async Task<bool> SubscribeAsync(Device device, OnNotificationReceived listener)
        {
            var characteristic = await GetCharacteristicAsync(device);
            // A duplicate subscription is not added twice; it only logs a warning and reports
            // success.
            if (await IsSubscribedAsync(device, listener))
            {
                characteristic.Warn("Listener already subscribed", nameof(CharacteristicAccess));
                return true;
            }

            // The pair is added before the state update so that GetListeners sees it and
            // notifications get started.
            _listeners.Add((characteristic, listener));

            try
            {
                await UpdateListeningStateAsync(characteristic);
            }
            catch
            {
                // On failure the pair is removed again, leaving the list as it was before the
                // call, and the exception is rethrown.
                _listeners.Remove((characteristic, listener));
                throw;
            }
            return true;
        }

        public async Task<bool> TrySubscribeAsync(Device device, OnNotificationReceived listener)
        {
            try
            {
                return await SubscribeAsync(device, listener);
            }
            catch (Exception e)
            {
                device.Warn(e.Message, nameof(CharacteristicAccess));
                return false;
            }
        }

        /// <summary>
        /// Unsubscribing a listener that is not registered logs a warning and still returns true.
        /// </summary>
        public async Task<bool> UnsubscribeAsync(Device device, OnNotificationReceived listener)
        {
            var characteristic = await GetCharacteristicAsync(device);
            if (!await IsSubscribedAsync(device, listener))
            {
                characteristic.Warn("Listener already unsubscribed", nameof(CharacteristicAccess));
                return true;
            }

            // The pair is removed first, so that when this was the last listener the update below
            // sees none and stops notifications; a failure there does not restore the pair.
            _listeners.Remove((characteristic, listener));

            await UpdateListeningStateAsync(characteristic);
            return true;
        }

        public async Task<bool> TryUnsubscribeAsync(Device device, OnNotificationReceived listener)
        {
            try
            {
                return await UnsubscribeAsync(device, listener);
            }
            catch (Exception e)
            {
                device.Warn(e.Message, nameof(CharacteristicAccess));
                return false;
            }
        }

        internal IEnumerable<OnNotificationReceived> GetListeners(Characteristic characteristic)
        {
            // Matches the characteristic by reference and also checks that the entry belongs to
            // the same device.
            return _listeners
                .Where(l => l.characteristic == characteristic && l.characteristic.Service.Device == characteristic.Service.Device)
                .Select(l => l.onNotificationListener);
        }

        /// <summary>
        /// Returns the pairs for every characteristic of the given device.
        /// </summary>
        internal IEnumerable<(Characteristic characteristic, OnNotificationReceived onNotificationListener)> GetListeners(Device device)
        {
            return _listeners.Where(l => l.characteristic.Service.Device == device);
        }

        //BT-806 lock for subscribing and unsubscribing
        private async Task UpdateListeningStateAsync(Characteristic characteristic)
        {
            try
            {
                await _subscriptionSemaphoreSlim.WaitAsync();

                // The handler is detached before notifications stop, so no value change reaches
                // listeners after the last one has left.
                if (characteristic.IsListening && !GetListeners(characteristic).Any())
                {
                    characteristic.PropertyChanged -= CharacteristicPropertyChanged;
                    await characteristic.StopListeningAsync();
                }

                // Starting happens only when not yet listening, so the handler is attached at most
                // once per listening period, and only after StartListeningAsync has succeeded.
                if (!characteristic.IsListening && GetListeners(characteristic).Any())
                {
                    await characteristic.StartListeningAsync();
                    characteristic.PropertyChanged += CharacteristicPropertyChanged;
                }
            }
            finally
            {
                _subscriptionSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Reacts only to Value changes on a Characteristic sender and ignores every other
        /// property.
        /// </summary>
        private void CharacteristicPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is Characteristic characteristic))
                return;

            if (e.PropertyName != nameof(Characteristic.Value))
                return;

            // The listeners are copied to a list so that one unsubscribing during the callback
            // does not disturb the enumeration.
            var listeners = GetListeners(characteristic).ToList();
            foreach (var listener in listeners)
            {
                // FromBytes runs once per listener, so each listener gets its own decoded value;
                // an exception from decoding or from a listener stops the loop and skips the
                // remaining listeners.
                listener(FromBytes(characteristic.Value));
            }
        }
        #endregion
        
        #region Read Handling
        /// <summary>
        /// A null characteristic or any exception gives false, after a warning is logged on the
        /// device.
        /// </summary>
        public async Task<bool> CanReadAsync(Device device)
        {
            try
            {
                var characteristic = await GetCharacteristicAsync(device);
                return characteristic?.IsRead ?? false;
            }
            catch (Exception e)
            {
                device.Warn(e.Message, nameof(CharacteristicAccess));
                return false;
            }
        }

        /// <summary>
        /// Lookup, read and decode errors all propagate to the caller.
        /// </summary>
        public async Task<T> ReadAsync(Device device, bool useLastValueIfPreviouslyRead = false)
        {
            var characteristic = await GetCharacteristicAsync(device);
            var lastValue = await characteristic.ReadValueAsync(useLastValueIfPreviouslyRead);
            return FromBytes(lastValue);
        }

        /// <summary>
        /// Example: with numberOfTries 3 and 100 ms between tries, up to three reads run with a 100
        /// ms wait after each failure. If all three fail, an AggregateException holding three
        /// exceptions is thrown. With numberOfTries 1, a failure returns defaultValue.
        /// </summary>
        public async Task<T> TryReadAsync(Device device, bool useLastValueIfPreviouslyRead = false, T defaultValue = default(T), int numberOfTries = 1, int delayBetweenTriesInMs = 0)
        {
            var attempts = 0;
            var receivedExceptions = new List<Exception>();
            // With numberOfTries of zero or less the loop never runs and defaultValue is returned.
            while (attempts < numberOfTries)
            {
                attempts++;
                try
                {
                    return await ReadAsync(device, useLastValueIfPreviouslyRead);
                }
                catch (Exception e)
                {
                    receivedExceptions.Add(e);
                    device.Warn(e.Message, nameof(CharacteristicAccess));
                }

                // Wait with retry
                if (delayBetweenTriesInMs > 0)
                {
                    await Task.Delay(delayBetweenTriesInMs);
                }
            }

            if (numberOfTries > 1 && receivedExceptions.Count > 0)
            {
                throw new AggregateException(receivedExceptions);
            }

            return defaultValue;
        }
        #endregion

        #region Update Handling
        /// <summary>
        /// Updating needs both write and read support, because UpdateAsync reads before it writes.
        /// </summary>
        public async Task<bool> CanUpdateAsync(Device device)
        {
            try
            {
                var characteristic = await GetCharacteristicAsync(device);
                return characteristic?.IsWrite == true && (characteristic?.IsRead ?? false);
            }
            catch (Exception e)
            {
                device.Warn(e.Message, nameof(CharacteristicAccess));
                return false;
            }
        }

        public async Task UpdateAsync(Device device, UpdateFunction updateFunction)
        {
            var item = await ReadAsync(device);
            // The item is passed by reference, so the function can change it in place or replace
            // it entirely, value types included.
            updateFunction(ref item);
            await WriteAsync(device, item);
        }

        /// <summary>
        /// The value read here is discarded. The write then uses
        /// rewriteEvenIfOldValueMatchesNewValue false, unlike the other overload.
        /// </summary>
        public async Task UpdateAsync(Device device, T value)
        {
            await ReadAsync(device);
            await WriteAsync(device, value, false);
        }

        public delegate void UpdateFunction(ref T item);
        #endregion

        #region Write Handling
        public async Task<bool> CanWriteAsync(Device device)
        {
            try
            {
                var characteristic = await GetCharacteristicAsync(device);
                return characteristic?.IsWrite ?? false;
            }
            catch (Exception e)
            {
                device.Warn(e.Message, nameof(CharacteristicAccess));
                return false;
            }
        }

        public async Task<bool> WriteAsync(Device device, T value, bool rewriteEvenIfOldValueMatchesNewValue = true)
        {
            // With DuringConnection behaviour, each write first ensures the device is
            // authenticated.
            if (Configuration.Instance.AuthenticationBehavior == Constants.Enums.AuthenticationBehavior.DuringConnection)
                await device.AuthenticateIfNeededAsync();

            var characteristic = await GetCharacteristicAsync(device);
            return await characteristic.WriteValueAsync(ToBytes(value), rewriteEvenIfOldValueMatchesNewValue);
        }

        /// <summary>
        /// Uses the same retry rules as TryReadAsync; after a single failed try it returns false
        /// instead of throwing.
        /// </summary>
        public async Task<bool> TryWriteAsync(Device device, T value, bool rewriteEvenIfOldValueMatchesNewValue = true, int numberOfTries = 1, int delayBetweenTriesInMs = 0)
        {
            var attempts = 0;
            var receivedExceptions = new List<Exception>();
            while (attempts < numberOfTries)
            {
                attempts++;
                try
                {
                    return await WriteAsync(device, value, rewriteEvenIfOldValueMatchesNewValue);
                }
                catch (Exception e)
                {
                    receivedExceptions.Add(e);
                    device.Warn(e.Message, nameof(CharacteristicAccess));
                }

                // Wait with retry
                if (delayBetweenTriesInMs > 0)
                {
                    await Task.Delay(delayBetweenTriesInMs);
                }
            }

            if (numberOfTries > 1 && receivedExceptions.Count > 0)
            {
                throw new AggregateException(receivedExceptions);
            }

            return false;
        }
        #endregion
    }
}
