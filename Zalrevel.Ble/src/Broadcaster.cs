/*
 * Runs BLE advertising on Android as one lazily created instance and reports the state of the
 * Bluetooth adapter. A one-second timer copies the native adapter's state, its enabled flag and
 * its multiple-advertisement support into bindable properties. Their setters act only when
 * SetValue returns true, and an adapter going off also forces IsRunning to false. A start checks
 * the payload size, requests permissions, waits for the adapter and then runs the native start.
 * The native start builds settings and data, clears any earlier advertisement and awaits a
 * completion source that OnStartSuccess or OnStartFailure settles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;

using Android;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.OS;

using Zalrevel.Ble.Abstraction;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Ble.Helpers;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

using Application = Android.App.Application;
using ParcelUuid = Android.OS.ParcelUuid;

namespace Zalrevel.Ble
{
    public sealed class Broadcaster : BindableObject, IBroadcaster
    {
        public event EventHandler AdapterTurnedOn;
        public event EventHandler AdapterTurnedOff;
        public event EventHandler<bool> AdapterStateChanged;
        /// <summary>
        /// Set only from BluetoothAdapterState. The setter raises the on path or the off path,
        /// never both, and raises neither when SetValue returns false.
        /// </summary>
        public bool IsAdapterOn
        {
            get => GetValue<bool>();
            private set
            {
                if (!SetValue(value)) return;
                if (value)
                    OnAdapterTurnedOn();
                else
                    OnAdapterTurnedOff();
            }
        }

        private void OnAdapterTurnedOn()
        {
            this.Info("Adapter has been turned on", "Broadcasting", nameof(OnAdapterTurnedOn));

            AdapterTurnedOn?.Invoke(this, EventArgs.Empty);
            AdapterStateChanged?.Invoke(this, true);
        }

        private void OnAdapterTurnedOff()
        {
            this.Warn("Adapter has been turned off", "Broadcasting", null, nameof(OnAdapterTurnedOff));

            AdapterTurnedOff?.Invoke(this, EventArgs.Empty);
            AdapterStateChanged?.Invoke(this, false);

            // Raises Stopped if advertising was running, so listeners see the broadcaster stop
            // along with the adapter.
            IsRunning = false;
        }

        public static Broadcaster Instance => LazyInstance.Value;

        /// <summary>
        /// Ticks every 1000 ms. System.Timers.Timer raises Elapsed on thread-pool threads, so the
        /// property setters and events driven from it may run off the UI thread.
        /// </summary>
        private System.Timers.Timer RefreshTicker { get; } = new System.Timers.Timer(1000);

        public AdvertiseMode AdvertiseMode { get; set; } = AdvertiseMode.Balanced;
        private readonly List<string> _permissionsGiven = new List<string>();

        /// <summary>
        /// Runs once, through LazyInstance. The first tick comes about a second after Start, so
        /// until then BluetoothAdapterState reads Off and IsAdapterOn reads false.
        /// </summary>
        private Broadcaster()
        {
            Known.LoadLocalServiceDefinitionsIfNeeded();

            RefreshTicker.Elapsed += OnRefreshTickerTick;
            RefreshTicker.Elapsed += NativeOnRefreshTickerTick;

            RefreshTicker.Start();
        }

        private static void OnRefreshTickerTick(object sender, ElapsedEventArgs e)
        {
        }

        public event EventHandler<BluetoothStatus> BluetoothError;

        /// <summary>
        /// Success is ignored. The event's sender is the device, not the broadcaster, and is null
        /// when no device is passed.
        /// </summary>
        internal void OnBluetoothError(BluetoothStatus status, Device device = null)
        {
            if (status == BluetoothStatus.Success)
                return;

            if (device != null)
                device.Error($"A Bluetooth error occured : {status} (Code: {(int)status})", "Broadcasting", null, nameof(OnBluetoothError));
            else
                Logger.Error($"A Bluetooth error occured : {status} (Code: {(int)status})", "Broadcasting");

            BluetoothError?.Invoke(device, status);
        }

        public Task RequestPermissionsAsync()
        {
            this.Info("Requesting permissions", "Permission", nameof(RequestPermissionsAsync));
            return NativeRequestPermissionsAsync();
        }

        public event EventHandler Started;
        public event EventHandler Stopped;

        public IBroadcaster.AdvertisingMode Mode { get; set; }
        public bool IsRunning
        {
            get => GetValue<bool>();
            private set
            {
                if (!SetValue(value))
                    return;

                if (value)
                    OnBroadcasterStarted();
                else
                    OnBroadcasterStopped();
            }
        }

        private void OnBroadcasterStarted()
        {
            this.Info("Started", "Broadcasting", nameof(OnBroadcasterStarted));

            Started?.Invoke(this, EventArgs.Empty);
        }

        private void OnBroadcasterStopped()
        {
            this.Info("Stopped", "Broadcasting", nameof(OnBroadcasterStopped));

            Stopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// From these overloads, a null mode becomes `mode ?? default`, which is the enum's zero
        /// value rather than null. DeduceBroadcastMode therefore maps that zero member and never
        /// reaches its null branch.
        /// </summary>
        public async Task StartBroadcastingShortCompanyUuidAndCustomPayloadAsync(Guid payload, Guid? companyShortUuid = null, IBroadcaster.AdvertisingMode? mode = null)
        {
            companyShortUuid ??= ZalrevelConstants.ZalrevelServiceUuidBasedOn16BitShortUuid;

            // ReSharper disable once PossibleInvalidOperationException
            if (!companyShortUuid.Value.IsShortBleServiceUuid())
                throw new ArgumentException($"{nameof(companyShortUuid)} isn't a 16/32bit BLE Service UUID because it isn't formatted as '0000xxxx{BluetoothSigConstants.StandardGuidExtension}' or 'xxxxxxxx{BluetoothSigConstants.StandardGuidExtension}'");

            // The company UUID always comes first, followed by the payload.
            var serviceGuids = new[] { companyShortUuid.Value, payload };

            await StartBroadcastingAsync(serviceGuids, mode ?? default);
        }

        public async Task StartBroadcastingShortCompanyUuidAndCustomPayloadAsync(Guid[] allPayloads, Guid? companyShortUuid = null, IBroadcaster.AdvertisingMode? mode = null)
        {
            if (allPayloads == null)
                throw new ArgumentNullException(nameof(allPayloads));

            companyShortUuid ??= ZalrevelConstants.ZalrevelServiceUuidBasedOn16BitShortUuid;

            // ReSharper disable once PossibleInvalidOperationException
            if (!companyShortUuid.Value.IsShortBleServiceUuid())
                throw new ArgumentException($"{nameof(companyShortUuid)} isn't a 16/32bit BLE Service UUID because it isn't formatted as '0000xxxx{BluetoothSigConstants.StandardGuidExtension}' or 'xxxxxxxx{BluetoothSigConstants.StandardGuidExtension}'");

            // An empty allPayloads array yields an advertisement that holds only the company UUID.
            var serviceGuids = Enumerable.Empty<Guid>().Concat(new[] { companyShortUuid.Value }).Concat(allPayloads).ToArray();
            await StartBroadcastingAsync(serviceGuids, mode ?? default);
        }

        public async Task StartBroadcastingAsync(IEnumerable<Guid> serviceGuids = null, IBroadcaster.AdvertisingMode? mode = null)
        {
            // A null serviceGuids counts as 0 bytes. The check runs before any permission request,
            // so an oversized set fails without touching the adapter.
            var sizeCommunicatedInBytes = serviceGuids?.Sum(x => x.GetNumberOfBytesThatWillBeNeededForServiceUuidTransmission()) ?? 0;
            if (sizeCommunicatedInBytes > 27)
                throw new ArgumentException($"The service-uuids specified require {sizeCommunicatedInBytes} bytes to be " +
                                            $"transmitted which is more than the maximum allowed number of bytes ({27})");

            try
            {
                await RequestPermissionsAsync();

                if (!IsAdapterOn)
                {
                    this.Trace("Waiting for Adapter to be on", "Broadcasting", nameof(StartBroadcastingAsync));
                    // If this wait ends in System.TimeoutException while the adapter is still off,
                    // the catch below wraps it in BluetoothCannotBeTurnedOnAutomaticallyException.
                    await WaitForPropertyToBeOfValue(nameof(IsAdapterOn), true, 3000, "Broadcasting");
                }

                // Calling start while already running is allowed. The native start stops the
                // current advertisement and restarts it with the new UUIDs and mode.
                this.Trace(IsRunning == false ? "Starting" : "Updating", "Broadcasting", nameof(StartBroadcastingAsync));
                await NativeStartBroadcastingAsync(serviceGuids, mode);
            }
            catch (Exception ex)
            {
                this.Error(ex, "NoFlag", nameof(StartBroadcastingAsync));

                if (ex is System.TimeoutException && !IsAdapterOn)
                {
                    throw new BluetoothCannotBeTurnedOnAutomaticallyException(ex);
                }
                // Any other exception is rethrown unchanged, and IsRunning keeps its previous
                // value.
                throw;
            }

            // The native start already set IsRunning to true, so SetValue returns false here and
            // Started is raised only once.
            IsRunning = true;
        }

        public async Task StopBroadcastingAsync()
        {
            // Stopping when not running only logs a warning. No native call is made.
            if (!IsRunning)
            {
                this.Warn("Already Stopped", "Broadcasting", null, nameof(StopBroadcastingAsync));
                return;
            }

            this.Trace("Stopping", "Broadcasting", nameof(StopBroadcastingAsync));
            await NativeStopBroadcastingAsync();
            IsRunning = false;
        }

        private void NativeOnRefreshTickerTick(object sender, ElapsedEventArgs e)
        {
            // The state is assigned first, so IsAdapterOn and its events update before the enabled
            // and multiple-advertisement flags on the same tick.
            BluetoothAdapterState = NativeInstances.BluetoothAdapter.State;
            BluetoothAdapterIsEnabled = NativeInstances.BluetoothAdapter.IsEnabled;
            BluetoothAdapterIsMultipleAdvertisementSupported = NativeInstances.BluetoothAdapter.IsMultipleAdvertisementSupported;
        }

        public State BluetoothAdapterState
        {
            get => GetValue<State>(State.Off);
            internal set
            {
                if (!SetValue(value))
                    return;

                // Only On or Connected count as on. For example, TurningOn gives IsAdapterOn false
                // and is logged as a warning.
                IsAdapterOn = value == State.On || value == State.Connected;

                if (IsAdapterOn)
                    this.Info($"{nameof(BluetoothAdapter)}.{nameof(BluetoothAdapter.State)} = {value}", "Broadcasting", nameof(BluetoothAdapterState));
                else
                    this.Warn($"{nameof(BluetoothAdapter)}.{nameof(BluetoothAdapter.State)} = {value}", "Broadcasting", null, nameof(BluetoothAdapterState));
            }
        }

        public bool BluetoothAdapterIsEnabled
        {
            get => GetValue<bool>();
            internal set
            {
                if (!SetValue(value))
                    return;

                this.Info($"{nameof(BluetoothAdapter)}.{nameof(BluetoothAdapter.IsEnabled)} = {value}", "Broadcasting", nameof(BluetoothAdapterIsEnabled));
            }
        }

        public bool BluetoothAdapterIsMultipleAdvertisementSupported
        {
            get => GetValue<bool>();
            internal set
            {
                if (!SetValue(value))
                    return;

                this.Info($"{nameof(BluetoothAdapter)}.{nameof(BluetoothAdapter.IsMultipleAdvertisementSupported)} = {value}", "Broadcasting", nameof(BluetoothAdapterIsMultipleAdvertisementSupported));
            }
        }

        /// <summary>
        /// Non-null only while a native start is pending. OnStartSuccess, OnStartFailure or the
        /// catch block in NativeStartBroadcastingAsync clears it.
        /// </summary>
        private Zalrevel.Helpers.TaskCompletionSource StartingTcs { get; set; }

        /// <summary>
        /// Funnels concurrent starts into one: a caller arriving while a start is pending awaits
        /// the same StartingTcs and returns, ignoring its own serviceGuids and mode. The TCS is
        /// completed or failed by OnStartSuccess or OnStartFailure, or failed when the start itself
        /// throws; otherwise without one of those callbacks the await never ends.
        /// </summary>
        private async Task NativeStartBroadcastingAsync(IEnumerable<Guid> serviceGuids = null, IBroadcaster.AdvertisingMode? mode = null)
        {
            // Check if already in process of starting and await it
            if (StartingTcs != null)
            {
                // If the first start fails, this waiting caller's await throws the same exception.
                await StartingTcs.Task;
                return;
            }
            StartingTcs = new Zalrevel.Helpers.TaskCompletionSource();

            try
            {
                if (!BluetoothAdapterIsEnabled)
                {
                    this.Warn("Enabling bluetooth adapter", "Scanning", null, nameof(NativeStartBroadcastingAsync));
                    // BluetoothAdapterIsEnabled changes only on a timer tick, so the wait below
                    // sees the adapter turn on up to a second after it happens.
                    NativeInstances.BluetoothAdapter.Enable();

                    await WaitForPropertyToBeOfValue(nameof(BluetoothAdapterIsEnabled), true, 10000, "Scanning");
                }

                var settingsBuilder = new AdvertiseSettings.Builder()
                    .SetAdvertiseMode(DeduceBroadcastMode(mode))?.SetConnectable(IsConnectable);

                var dataToBeAdvertised = new AdvertiseData.Builder()
                    .SetIncludeDeviceName(IncludeDeviceName)?.SetIncludeTxPowerLevel(IncludeTxPowerLevel);

                // Aggregate is used only for its side effect. Each UUID is added in order to the
                // same builder, and the returned value is discarded.
                serviceGuids?.Aggregate(dataToBeAdvertised, (accumulator, guid) => accumulator?.AddServiceUuid(new ParcelUuid(guid.ToUuid())));

                // Stopping with the same listener first lets a restart replace the current
                // advertisement. If the advertiser is null, the check below throws instead.
                NativeInstances.BluetoothLeAdvertiser?.StopAdvertising(NativeInstances.AdvertiserLifecycleEventsListener);  //reset

                if (NativeInstances.BluetoothLeAdvertiser == null)
                    throw new InvalidOperationException("BLE advertising is not available on this device");

                NativeInstances.BluetoothLeAdvertiser?.StartAdvertising(settingsBuilder.Build(), dataToBeAdvertised.Build(), NativeInstances.AdvertiserLifecycleEventsListener);

                // Completes only when OnStartSuccess or OnStartFailure settles the source, since
                // StartAdvertising itself returns without a result.
                await StartingTcs.Task;
            }
            catch (Exception ex)
            {
                // If OnStartFailure already failed the source and cleared it, that exception
                // reaches here with StartingTcs null, so it is only logged and rethrown.
                if (StartingTcs != null && !StartingTcs.Task.IsCompleted)
                    StartingTcs.SetException(ex);
                StartingTcs = null;
                this.Error(ex, "NoFlag", nameof(NativeStartBroadcastingAsync));

                throw;
            }

            IsRunning = true;
        }

        /// <summary>
        /// PowerEfficient maps to the native LowPower mode, and null maps to Balanced. Any value
        /// outside the three named members throws ArgumentOutOfRangeException.
        /// </summary>
        private static AdvertiseMode DeduceBroadcastMode(IBroadcaster.AdvertisingMode? mode) => mode switch
        {
            IBroadcaster.AdvertisingMode.LowLatency => AdvertiseMode.LowLatency,
            IBroadcaster.AdvertisingMode.Balanced => AdvertiseMode.Balanced,
            IBroadcaster.AdvertisingMode.PowerEfficient => AdvertiseMode.LowPower,
            null => AdvertiseMode.Balanced,

            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null),
        };

        private Task NativeStopBroadcastingAsync()
        {
            NativeInstances.BluetoothLeAdvertiser?.StopAdvertising(NativeInstances.AdvertiserLifecycleEventsListener);
            // Stopping also closes the GATT server, when one exists, along with the advertisement.
            NativeInstances.BluetoothGattServer?.Close();

            IsRunning = false;

            // Every call above is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }

        internal void OnStartSuccess(AdvertiseSettings settingsInEffect)
        {
            // Clearing the source lets the next start create a fresh one instead of awaiting this
            // completed one. settingsInEffect is not read.
            StartingTcs?.SetCompleted();
            StartingTcs = null;
        }

        internal void OnStartFailure(AdvertiseFailure errorCode)
        {
            // The message carries both the failure's name and its numeric code. Callers awaiting
            // the source, including any concurrent starters, receive this exception.
            StartingTcs?.SetException(new Exception($"Failed to start BLE advertising, {errorCode} ({(int)errorCode})"));
            StartingTcs = null;
        }

        internal void OnMtuChanged(int mtu)
        {
        }

        internal void OnExecuteWrite(int requestId, bool execute)
        {
        }

        internal void OnNotificationSent()
        {
        }

        internal void OnPhyRead(ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy)
        {
        }

        internal void OnPhyUpdate(ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy)
        {
        }

        internal void OnServiceAdded(BluetoothGattService service)
        {
        }

        internal void OnConnectionStateChange(ProfileState status, ProfileState newState)
        {
        }

        internal void OnCharacteristicReadRequest(int requestId, int offset, BluetoothGattCharacteristic characteristic)
        {
        }

        internal void OnCharacteristicWriteRequest(int requestId, BluetoothGattCharacteristic characteristic, bool preparedWrite, bool responseNeeded, int offset, byte[] value)
        {
        }

        internal void OnDescriptorReadRequest(int requestId, int offset, BluetoothGattDescriptor descriptor)
        {
        }

        internal void OnDescriptorWriteRequest(int requestId, BluetoothGattDescriptor descriptor, bool preparedWrite, bool responseNeeded, int offset, byte[] value)
        {
        }

        public bool IsConnectable { get; set; }

        public bool IncludeDeviceName { get; set; }

        public bool IncludeTxPowerLevel { get; set; }

        private async Task NativeRequestPermissionsAsync()
        {
            // On API level S and later, only BluetoothAdvertise is requested. Earlier versions
            // request Bluetooth and then BluetoothAdmin, one after the other.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
#pragma warning disable CA1416
                await NativePermission.RequestPermissionAsync(Manifest.Permission.BluetoothAdvertise);
#pragma warning restore CA1416
                // Each name is recorded once its awaited request returns, whatever that request's
                // outcome. Repeated starts append the same names again.
                _permissionsGiven.Add(Manifest.Permission.BluetoothAdvertise);
                return;
            }

            await NativePermission.RequestPermissionAsync(Manifest.Permission.Bluetooth);
            _permissionsGiven.Add(Manifest.Permission.Bluetooth);

            await NativePermission.RequestPermissionAsync(Manifest.Permission.BluetoothAdmin);
            _permissionsGiven.Add(Manifest.Permission.BluetoothAdmin);
        }

        /// <summary>
        /// Lazy's default thread-safety mode ensures the private constructor, and with it the timer
        /// setup, runs only once even under concurrent first access.
        /// </summary>
        private static readonly Lazy<Broadcaster> LazyInstance = new Lazy<Broadcaster>(() => new Broadcaster());
    }
}
