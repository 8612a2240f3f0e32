/*
 * Runs Android Bluetooth LE scanning as one lazily created shared instance and keeps an observable
 * list of the devices it has seen. Scan callbacks reach OnScanResult, which builds an
 * AdvertisementInfo, raises the raw advertisement event, applies AdvertisementFilter and then
 * updates or adds a Device under a lock on the list. Adding or removing list entries raises
 * DeviceAppeared or DeviceDisappeared. A one-second timer copies the adapter state into
 * properties, and a change in the derived IsAdapterOn raises the adapter events. The same tick
 * prunes stale devices. Starting a scan requests permissions first, waits for the adapter, and
 * only then calls the native scanner.
 */
#nullable enable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.OS;
using Zalrevel.Ble.Abstraction;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Ble.Firmware;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;
using Timer = System.Timers.Timer;

namespace Zalrevel.Ble
{
	public sealed class Scanner : BindableObject, IScanner
	{
	    public event EventHandler? AdapterTurnedOn;
        public event EventHandler? AdapterTurnedOff;
        /// <summary>
        /// Raised after the matching AdapterTurnedOn or AdapterTurnedOff event, with true for on
        /// and false for off.
        /// </summary>
        public event EventHandler<bool>? AdapterStateChanged;
        
	    /// <summary>
	    /// Set only from the BluetoothAdapterState setter. The on or off events fire only when
	    /// SetValue returns true, so writing the same value again raises nothing.
	    /// </summary>
	    public bool IsAdapterOn
	    {
	        get => GetValue<bool>();
	        private set
	        {
	            if (!SetValue(value)) return;
	            if (value)
	            {
	                OnAdapterTurnedOn();
	            }
	            else
	            {
	                OnAdapterTurnedOff();
	            }
	        }
	    }

	    private void OnAdapterTurnedOn()
	    {
	        this.Info("Adapter has been turned on");
            
	        AdapterTurnedOn?.Invoke(this, EventArgs.Empty);
	        AdapterStateChanged?.Invoke(this, true);
	    }

	    /// <summary>
	    /// Raises the off events first and then stops any running scan. StopScanningAsync returns
	    /// at once when the scanner is not running, so an adapter that goes off while idle only
	    /// logs a warning.
	    /// </summary>
	    private async void OnAdapterTurnedOff()
	    {
	        this.Warn("Adapter has been turned off");

            AdapterTurnedOff?.Invoke(this, EventArgs.Empty);
	        AdapterStateChanged?.Invoke(this, false);

	        await StopScanningAsync();
	    }

        private event EventHandler<AdvertisementInfo>? _advertisementInfoReceived;
        /// <summary>
        /// Removing the handler before adding it keeps each handler in the list at most once. A
        /// handler subscribed twice therefore still runs only once per advertisement.
        /// </summary>
        public event EventHandler<AdvertisementInfo>? AdvertisementInfoReceived
        {
            add
            {
                _advertisementInfoReceived -= value;
                _advertisementInfoReceived += value;
            }
            remove => _advertisementInfoReceived -= value;
        }

        /// <summary>
        /// When this is null, every advertisement passes, because OnAdvertisementInfoReceived falls
        /// back to true.
        /// </summary>
        public Func<AdvertisementInfo, bool>? AdvertisementFilter { get; set; }

        public void ClearAdvertisementFilter()
        {
            // Uses an accept-all lambda instead of null; both let every advertisement through.
            AdvertisementFilter = _ => true;
        }

        public void SetZalrevelAdvertisementFilter(bool showDfuTarg = false, bool showZalrevelBroadcastDevices = false)
        {
            // Passing null for the allowed types means any device type from the Zalrevel
            // manufacturer is accepted.
            SetZalrevelAdvertisementFilter(null, showDfuTarg, showZalrevelBroadcastDevices);
        }

        public void SetZalrevelAdvertisementFilter(IEnumerable<ZalrevelDeviceType>? allowedDeviceTypes, bool showDfuTarg = false, bool showZalrevelBroadcastDevices = false)
        {
            // Checks run in order: the manufacturer match, then the optional broadcast-UUID match,
            // then the optional DFU match. The first check that accepts returns true.
            AdvertisementFilter = advertisementInfo =>
            {
                // A null list of allowed types accepts any device type from the Zalrevel
                // manufacturer.
                var hasSupportedDeviceType = allowedDeviceTypes?.HasFlag(advertisementInfo.DeviceType) ?? true;
                if (advertisementInfo.Manufacturer == ManufacturerIdConstants.Zalrevel_Medical_AS && hasSupportedDeviceType)
                {
                    // we check only for supported device types, otherwise we will not recognize devices when in DFU mode
                    return true;
                }

                // the following is used to perform "best efforts" filtering on non Zalrevel devices that utilize UUIDs derived from the Zalrevel UUIDs
                // those usually come from devices that are still in development for which their manufacturer has not been set or were set up erroneously to Zalrevel's
                if (showZalrevelBroadcastDevices)
                {
                    // Matches only when no manufacturer is set or it is Apple_Inc, and the
                    // advertisement lists the Zalrevel service UUID.
                    var couldBeAZalrevelDevicePattern = (advertisementInfo.Manufacturer == ManufacturerIdConstants.None || advertisementInfo.Manufacturer == ManufacturerIdConstants.Apple_Inc)
                                                    && advertisementInfo.ServicesGuids.Any(serviceGuid => serviceGuid == ZalrevelConstants.ZalrevelServiceUuidBasedOn16BitShortUuid);

                    if (couldBeAZalrevelDevicePattern)
                    {
                        return true;
                    }
                }

                // With DFU targets hidden, anything not accepted above is rejected here.
                if (!showDfuTarg)
                {
                    return false;
                }

                // show devices that are in DFU mode
                var isInDfuMode = advertisementInfo.Manufacturer == ManufacturerIdConstants.None
                               && advertisementInfo.ServicesGuids.Any(serviceGuid => serviceGuid == LegacyDfuServiceDefinition.Id || serviceGuid == SecureDfuServiceDefinition.Id);

                // Example: an advertisement with no manufacturer that lists the secure DFU service
                // passes only when showDfuTarg is true.
                return isInDfuMode;
            };
        }

	    /// <summary>
	    /// Advertisements that arrive after scanning stops are dropped and only traced. While
	    /// running, subscribers to AdvertisementInfoReceived see every non-null advertisement
	    /// before filtering, including ones the filter later rejects.
	    /// </summary>
	    private void OnAdvertisementInfoReceived(AdvertisementInfo advertisementInfo)
        {
            if (!IsRunning)
            {
                this.Trace($"Received {advertisementInfo} while Scanner is not running", "Advertisement");
                return;
            }

            if (advertisementInfo == null) return;

            _advertisementInfoReceived?.Invoke(this, advertisementInfo);

            // A null filter accepts the advertisement.
            var isDeviceOfInterest = AdvertisementFilter?.Invoke(advertisementInfo) ?? true;
            if (!isDeviceOfInterest)
            {
                this.Trace($"[SC.OAIR.015] Ignoring Advertisement-Info: {advertisementInfo}");
                return;
            }

            /*
             * This method is frequently called, so avoid unnecessary logging
             * https://forums.xamarin.com/discussion/183029/android-p-ble-scan-behaviour-change
             */

            this.Trace($"[SC.OAIR.020] Upserting Device with Advertisement-Info: {advertisementInfo}");

            // Lookup and add happen under one lock, so two results for the same address cannot
            // both add a Device. Devices.Add raises CollectionChanged synchronously, which means
            // DeviceAppeared handlers run while this lock is held.
            lock (Devices)
            {
                // The advertisement's BluetoothAddress is matched against Device.Id.
                var device = GetDeviceOrDefault(advertisementInfo.BluetoothAddress);
                if (device != null)
                {
                    // A known device takes the new advertisement itself; no appear event is raised
                    // for it.
                    device.OnAdvertisementInfoReceived(advertisementInfo);
                }
                else
                {
                    Devices.Add(new Device(advertisementInfo));
                }
            }
        }

        /// <summary>
        /// Disconnects a connected device before removing it. The removal raises DeviceDisappeared
        /// through the collection handler. Because the method is async void, control returns to the
        /// caller at the first await, so a connected device can still be in the list when Clean
        /// returns.
        /// </summary>
        public async void Clean(Device device)
        {
            if (device == null)
            {
                this.Info("Nothing to clean : device == null");
                return;
            }
                
            device.Info("Cleaning", "Scanning");

            if (device.IsConnected)
            {
                await device.DisconnectAsync();
            }

            lock (Devices)
            {
                Devices.Remove(device);
            }
        }

        public void Clean(string deviceId)
        {
            // An unknown id resolves to null, so only the "Nothing to clean" message is logged.
            Clean(GetDeviceOrDefault(deviceId));
        }

        /// <summary>
        /// Runs on every timer tick and tests the branches in order, the first match winning. If
        /// the adapter is off, every device is removed. If the scanner is stopped, disconnected
        /// devices are removed. Connected or connecting devices are kept, get an RSSI refresh and
        /// have LastSeen set to now. Idle devices are removed. Any other device keeps its entry
        /// unchanged.
        /// </summary>
        public void CleanDevices()
        {
            lock (Devices)
            {
                // Removals are collected first because removing from an ObservableCollection while
                // a foreach walks it throws InvalidOperationException.
                var discoveredDevicesToCleanUp = new List<Device>();
                foreach (var d in Devices)
                {
                    if (!IsAdapterOn)
                    {
                        discoveredDevicesToCleanUp.Add(d);
                    }
                    else if (!IsRunning && d.IsDisconnected)
                    {
                        discoveredDevicesToCleanUp.Add(d);
                    }
                    else if (d.IsConnected || d.IsConnecting)
                    {
                        d.TriggerRssiUpdate();
                        d.LastSeen = DateTime.UtcNow;
                    }
                    else if (d.IsIdle)
                    {
                        discoveredDevicesToCleanUp.Add(d);
                    }
                }

                foreach (var d in discoveredDevicesToCleanUp)
                {
                    // Monitor locks are reentrant, so Clean's own lock on Devices does not block
                    // when it reaches that point synchronously on this thread.
                    Clean(d);
                }
            }
        }

		public static Scanner Instance => LazyInstance.Value;

		/// <summary>
		/// Lazy&lt;T&gt; with the default mode builds the instance once, even when first used from
		/// several threads.
		/// </summary>
		private static readonly Lazy<Scanner> LazyInstance = new(() => new Scanner());

		private Scanner()
		{
            // Service definitions are loaded before the timer starts, so they are in place before
            // any tick runs.
            Known.LoadLocalServiceDefinitionsIfNeeded();

            // Both handlers run on every Elapsed event. System.Timers.Timer raises Elapsed on
            // thread-pool threads, so device pruning and adapter polling run off the caller's
            // thread.
            RefreshTicker.Elapsed += OnRefreshTickerTick;
			RefreshTicker.Elapsed += NativeOnRefreshTickerTick;
			RefreshTicker.Start();

            DfuLogs.StartListening();
        }

        private void OnRefreshTickerTick(object sender, System.Timers.ElapsedEventArgs e)
        {
            CleanDevices();
        }

        /// <summary>
        /// The interval is 1000 ms, and AutoReset is left at its default, so the timer keeps
        /// repeating.
        /// </summary>
        private Timer RefreshTicker { get; } = new(1000);

        /// <summary>
        /// Holds a permission name once its request call completes without throwing. The timer tick
        /// checks this list for BLUETOOTH_SCAN before reading discovery and scan-mode state on
        /// Android 12 and later.
        /// </summary>
        private readonly List<string> _permissionsGiven = new();
		/// <summary>
		/// Static and lazy; the list is created on the first access to Devices.
		/// </summary>
		private static readonly Lazy<ObservableCollection<Device>> LazyDeviceList = new(InitDeviceList);

		/// <summary>
		/// Read only on Android 10 and 11 (Q through R), where a true value adds a background
		/// location request.
		/// </summary>
		public bool IsBluetoothBeingUsedForFirmwareUpdate { get; set; } = true;
        public bool UseAutoConnect { get; set; } = true;

        public Android.Bluetooth.LE.ScanMode ScanMode { get; set; } = Android.Bluetooth.LE.ScanMode.LowLatency;
        /// <summary>
        /// An empty array passes no hardware filters to StartScan, so all filtering happens in
        /// AdvertisementFilter.
        /// </summary>
        public ScanFilter[] ScanFilters { get; set; } = new ScanFilter[0];

        public event EventHandler<Device>? DeviceAppeared;
        public event EventHandler<Device>? DeviceDisappeared;

        /// <summary>
        /// The sender is the device itself. The log adds the state in parentheses when it is not
        /// Disconnected, for example "Appeared (Connected)".
        /// </summary>
        private void OnDeviceAppeared(Device device)
        {
            device.Info($"Appeared {(device.ConnectionState != ConnectionState.Disconnected ? $"({device.ConnectionState})" : "")}");
            DeviceAppeared?.Invoke(device, device);
        }

        private void OnDeviceDisappeared(Device e)
        {
            e.Info("Disappeared");
            DeviceDisappeared?.Invoke(e, e);
        }
        
        /// <summary>
        /// Returns an already completed task when the device is already in the list. Otherwise it
        /// subscribes a local handler that completes the task on the first DeviceAppeared with a
        /// matching Id. A timeout of -1 waits with no limit; any other value goes through
        /// WithTimeoutInMs.
        /// </summary>
        public Task<Device?> WaitForDeviceToAppearAsync(string deviceId, int timeout = -1)
        {
            var existingDevice = GetDeviceOrDefault(deviceId);
		    if (existingDevice != null)
		    {
		        return Task.FromResult((Device?)existingDevice);
		    }

            this.Trace($"Waiting for {deviceId} to appear, timeout = {timeout}");
            var tcs = new TaskCompletionSource<Device?>();

            DeviceAppeared += OnDeviceAppeared;

            if (timeout == -1)
            {
                return tcs.Task;
            }
            else
            {
                return tcs.Task.WithTimeoutInMs(timeout);
            }

            void OnDeviceAppeared(object? sender, Device e)
            {
                // The handler stays subscribed until a matching Id appears. TrySetResult ignores
                // any completion after the first.
                if (e.Id != deviceId) return;
            
                DeviceAppeared -= OnDeviceAppeared;
                tcs.TrySetResult(e);
            }
        }

        /// <summary>
        /// Same flow as the id overload, except that a caller-supplied predicate decides the match,
        /// both for the existing list and for later appearances.
        /// </summary>
        public Task<Device?> WaitForDeviceToAppearAsync(Func<Device, bool> filter, int timeout = -1)
        {
            var existingDevice = GetDeviceOrDefault(filter);
            if (existingDevice != null)
            {
                return Task.FromResult((Device?)existingDevice);
            }

            this.Trace($"Waiting for Device to appear, timeout = {timeout} (Custom filter)");
            var tcs = new TaskCompletionSource<Device?>();

            DeviceAppeared += OnDeviceAppeared;

            if (timeout == -1)
            {
                return tcs.Task;
            }
            else
            {
                return tcs.Task.WithTimeoutInMs(timeout);
            }

            void OnDeviceAppeared(object? sender, Device e)
            {
                if (!filter(e)) return;
            
                DeviceAppeared -= OnDeviceAppeared;
                tcs.TrySetResult(e);
            }
        }

        public event EventHandler<Device>? DeviceConnected;
	    public event EventHandler<Device>? DeviceDisconnected;
        public event EventHandler<Device>? UnexpectedDisconnection;
	    public event EventHandler<ConnectionState>? DeviceConnectionStateChanged;

	    /// <summary>
	    /// The general state event always fires first. Only Connected and Disconnected also raise
	    /// their dedicated events; other states raise only DeviceConnectionStateChanged. In both
	    /// cases the sender is the device.
	    /// </summary>
	    internal void OnDeviceConnectionStateChanged(Device device, ConnectionState connectionState)
	    {
	        DeviceConnectionStateChanged?.Invoke(device, connectionState);

	        switch (connectionState)
	        {
	            case ConnectionState.Connected:
	                DeviceConnected?.Invoke(device, device);
	                break;
	            case ConnectionState.Disconnected:
	                DeviceDisconnected?.Invoke(device, device);
	                break;
	        }
	    }

	    internal void OnUnexpectedDisconnection(Device device)
	    {
	        UnexpectedDisconnection?.Invoke(device, device);
	    }

        /// <summary>
        /// Attaches the handler of the shared Instance, which ties the static list to the
        /// singleton's events.
        /// </summary>
        private static ObservableCollection<Device> InitDeviceList()
        {
            var list = new ObservableCollection<Device>();

            list.CollectionChanged += Instance.DevicesOnCollectionChanged;

            return list;
        }

		private ObservableCollection<Device> Devices => LazyDeviceList.Value;

        /// <summary>
        /// Maps NewItems to appear events and OldItems to disappear events, so a Replace raises
        /// both. A Reset carries neither list, so clearing the collection raises no disappear
        /// events.
        /// </summary>
        private void DevicesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs ea)
        {
            if (ea.NewItems != null)
            {
                foreach (var o in ea.NewItems)
                {
                    if (o is Device device)
                    {
                        OnDeviceAppeared(device);
                    }
                }
            }

            if (ea.OldItems != null)
            {
                foreach (var o in ea.OldItems)
                {
                    if (o is Device device)
                    {
                        OnDeviceDisappeared(device);
                    }
                }
            }
        }
        
	    public event EventHandler<BluetoothStatus>? BluetoothError;
	    
        /// <summary>
        /// Success is ignored. Other statuses are logged with their numeric code, on the device
        /// when there is one, otherwise on the global logger. They are then raised with the device,
        /// possibly null, as the sender.
        /// </summary>
        internal void OnBluetoothError(BluetoothStatus status, Device? device = null)
        {
            if (status == BluetoothStatus.Success) return;
            
            if (device != null)
            {
                device.Error($"A Bluetooth error occured : {status} (Code: {(int) status})", "Connection", null, "OnBluetoothError");
            }
            else
            {
                Logger.Error($"A Bluetooth error occured : {status} (Code: {(int) status})", "Connection");
            }

            BluetoothError?.Invoke(device,status);
        }

		/// <summary>
		/// Picks the device with the highest SignalStrengthPercent from a snapshot. It returns null
		/// when the list is empty, and on a tie the earlier list entry wins because
		/// OrderByDescending is stable.
		/// </summary>
		public Device? GetClosestDeviceOrDefault()
		{
			return GetDevices().OrderByDescending(device => device.SignalStrengthPercent).FirstOrDefault();
		}

	    public Device? GetDeviceOrDefault(string id)
	    {
		    return GetDeviceOrDefault(device => device.Id == id);
	    }
	    
		public Device? GetDeviceOrDefault(Func<Device, bool> filter)
		{
			Device? device;

		    lock (Devices)
		    {
		        device = Devices.FirstOrDefault(filter);
		    }

		    return device;
		}

		/// <summary>
		/// ToArray runs inside the lock, so callers iterate a copy that later adds or removes do
		/// not change.
		/// </summary>
		public IEnumerable<Device> GetDevices(Func<Device, bool>? filter = null)
		{
		    filter ??= _ => true;

		    IEnumerable<Device> devices;

		    lock (Devices)
		    {
		        devices = Devices.Where(filter).ToArray();
		    }

		    return devices;
		}

		public Task RequestPermissionsAsync()
		{
			this.Info("Requesting permissions", "Permission");
			return NativeRequestPermissionsAsync();
		}

	    public event EventHandler? Started;
	    public event EventHandler? Stopped;

        public bool IsRunning
	    {
	        get => GetValue<bool>();
	        private set
	        {
	            if (!SetValue(value)) return;
	            
	            if (value)
	            {
	                OnScannerStarted();
	            }
	            else
	            {
	                OnScannerStopped();
	            }
	        }
	    }

        private void OnScannerStarted()
        {
            this.Info("Started");
            Started?.Invoke(this, EventArgs.Empty);
        }

        private void OnScannerStopped()
        {
            this.Info("Stopped");
            Stopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The order is fixed: permissions, then the adapter (waiting up to 3000 ms), then the
        /// native start. A timeout while the adapter is still off is rethrown as
        /// BluetoothCannotBeTurnedOnAutomaticallyException wrapping the original. Every other
        /// exception is logged and rethrown unchanged.
        /// </summary>
        public async Task StartScanningAsync()
        {
            if (IsRunning)
            {
                this.Warn("Already Running");
                return;
            }

            try
            {
                await RequestPermissionsAsync();

                if (!IsAdapterOn)
                {
                    this.Trace("Waiting for Adapter to be on");
                    await WaitForPropertyToBeOfValue<bool>(nameof(IsAdapterOn), true, 3000);
                }

                this.Trace("Starting");

                await NativeStartScanningAsync();
            }
            catch (Exception ex)
            {
                this.Error(ex);
                if (ex is TimeoutException && IsAdapterOn == false)
                {
                    throw new BluetoothCannotBeTurnedOnAutomaticallyException(ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns early with a warning when not running. Native failures are logged and rethrown.
        /// </summary>
        public async Task StopScanningAsync()
        {
            if (!IsRunning)
            {
                this.Warn("Already Stopped");
                return;
            }

            try
            {
                this.Trace("Stopping");
                await NativeStopScanningAsync();
            }
            catch (Exception ex)
            {
                this.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Adapter state and enabled flag are read on every tick. On Android 12 and later,
        /// discovery and scan mode are read only after BLUETOOTH_SCAN has been recorded. Writing
        /// BluetoothAdapterState is what drives IsAdapterOn.
        /// </summary>
        private void NativeOnRefreshTickerTick(object sender, System.Timers.ElapsedEventArgs e)
		{
			BluetoothAdapterState = NativeInstances.BluetoothAdapter.State;
			BluetoothAdapterIsEnabled = NativeInstances.BluetoothAdapter.IsEnabled;
	        if (Build.VERSION.SdkInt < BuildVersionCodes.S || _permissionsGiven.Contains("android.permission.BLUETOOTH_SCAN"))
	        {
		        BluetoothAdapterIsDiscovering = NativeInstances.BluetoothAdapter.IsDiscovering;

		        BluetoothAdapterScanMode = NativeInstances.BluetoothAdapter.ScanMode;
	        }
		}

		public State BluetoothAdapterState
		{
		    get => GetValue(State.Off);
		    internal set
		    {
		        if (!SetValue(value))
		        {
		            return;
		        }

                // Only On and Connected count as on. Example: a change from On to TurningOff sets
                // IsAdapterOn to false, which raises the off events and stops scanning.
                IsAdapterOn = value == State.On || value == State.Connected;

                this.Info($"BluetoothAdapter.State = {value}");
		    }
		}

		public bool BluetoothAdapterIsDiscovering
		{
		    get => GetValue<bool>();
		    internal set
		    {
		        if (SetValue(value))
		        {
		            this.Info($"BluetoothAdapter.IsDiscovering = {value}");
		        }
		    }
		}

		public bool BluetoothAdapterIsEnabled
		{
		    get => GetValue<bool>();
		    internal set
		    {
		        if (SetValue(value))
		        {
		            this.Info($"BluetoothAdapter.IsEnabled = {value}");
		        }
		    }
		}

		public Android.Bluetooth.ScanMode BluetoothAdapterScanMode
		{
		    get => GetValue(Android.Bluetooth.ScanMode.None);
            internal set
            {
                if (SetValue(value))
                {
                    this.Info($"BluetoothAdapter.ScanMode = {value}");
                }
            }
        }

		/// <summary>
		/// A disabled adapter is enabled first, with up to 10000 ms to report enabled. The settings
		/// use aggressive matching, the configured ScanMode, and SetLegacy(false) so extended
		/// advertisements are reported too. IsRunning becomes true right after the start call; a
		/// later OnScanFailed can set it back.
		/// </summary>
		private async Task NativeStartScanningAsync()
		{
			if (!BluetoothAdapterIsEnabled)
			{
				this.Warn("Enabling bluetooth adapter");

				NativeInstances.BluetoothAdapter.Enable();
				await WaitForPropertyToBeOfValue<bool>(nameof(BluetoothAdapterIsEnabled), true, 10000);
			}

			// The using block disposes the Java-backed builder once the settings are built.
			using (var builder = new ScanSettings.Builder())
			{
				var settings = builder.SetMatchMode(BluetoothScanMatchMode.Aggressive)
					?.SetScanMode(ScanMode)
					?.SetLegacy(false)?.Build();

				NativeInstances.BluetoothLeScanner?.StartScan(ScanFilters, settings, NativeInstances.ScanCallback);

				IsRunning = true;
			}
		}

		private Task NativeStopScanningAsync()
		{
			// Must pass the same callback instance given to StartScan so that Android stops that
			// scan. IsRunning is cleared right after the call.
			NativeInstances.BluetoothLeScanner?.StopScan(NativeInstances.ScanCallback);
		    IsRunning = false;
            return Task.CompletedTask;
		}

		/// <summary>
		/// Exceptions raised while building or handling the AdvertisementInfo are logged here and
		/// do not propagate back into the native scan callback.
		/// </summary>
		internal void OnScanResult(ScanCallbackType callbackType, ScanResult? scanResult)
		{
			this.Trace($"ScanCallback.OnScanResult({callbackType}, " +
			              $"deviceName: {scanResult?.Device?.Name ?? "(N/A ScanResult is Null)"}, " + 
			              $"rssi: {scanResult?.Rssi.ToString() ?? "(N/A ScanResult is Null)"})", "Ping");

			if (scanResult == null)
			{
				this.Trace("[SC.OSR010] OnScanResult() : ScanResult is null!", "Advertisement");

				return;
			}

			try
			{
				var advertisementInfo = new AdvertisementInfo(scanResult);
                OnAdvertisementInfoReceived(advertisementInfo);
			}
			catch (Exception ex)
			{
				this.Error($"[SC.OSR020] Error while processing '{nameof(ScanResult)}' (callbacktype={callbackType}) :", "Advertisement", ex);
			}
		}

		internal void OnScanFailed(ScanFailure errorCode)
		{
			switch (errorCode)
			{
				// An already running scan is treated as success, so IsRunning becomes true.
				case ScanFailure.AlreadyStarted:
				{
                    IsRunning = true;
					this.Info($"Scan already started : {errorCode}");
					break;
				}

				case ScanFailure.ApplicationRegistrationFailed:
				{
                    IsRunning = false;
					this.Error($"Application registration failed : {errorCode}");
					break;
				}

				case ScanFailure.FeatureUnsupported:
				{
                    IsRunning = false;
					this.Error($"Feature is not supported : {errorCode}");
					break;
				}

				// Every other failure code marks the scanner as stopped and logs the code.
				default:
				{
                    IsRunning = false;
					this.Error($"An error occured : {errorCode}");
					break;
				}
			}
		}

		public Device? GetDeviceOrDefault(BluetoothDevice nativeObject)
		{
			// A null native object matches no device, so the result is null.
			return GetDeviceOrDefault(device => nativeObject != null && nativeObject.Address == device.Id);
		}

	    /// <summary>
	    /// On Android 12 and later (S) it requests BLUETOOTH_SCAN and BLUETOOTH_CONNECT, plus fine
	    /// location only when IsBluetoothBeingUsedToFindPhysicalLocation is set. On older versions
	    /// it requests BLUETOOTH, BLUETOOTH_ADMIN and fine location. Example: API 30 with the
	    /// firmware-update flag true adds background location for four requests, while API 28 makes
	    /// three.
	    /// </summary>
	    private async Task NativeRequestPermissionsAsync()
	    {
	        if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
	        {
	            await NativePermission.RequestPermissionAsync("android.permission.BLUETOOTH_SCAN");
	            _permissionsGiven.Add("android.permission.BLUETOOTH_SCAN");
						
	            await NativePermission.RequestPermissionAsync("android.permission.BLUETOOTH_CONNECT");
	            _permissionsGiven.Add("android.permission.BLUETOOTH_CONNECT");

	            if (IsBluetoothBeingUsedToFindPhysicalLocation)
	            {
	                await NativePermission.RequestPermissionAsync("android.permission.ACCESS_FINE_LOCATION");
	                _permissionsGiven.Add("android.permission.ACCESS_FINE_LOCATION");
	            }
	        }
	        else
	        {
	            await NativePermission.RequestPermissionAsync("android.permission.BLUETOOTH");
	            _permissionsGiven.Add("android.permission.BLUETOOTH");

	            await NativePermission.RequestPermissionAsync("android.permission.BLUETOOTH_ADMIN");
	            _permissionsGiven.Add("android.permission.BLUETOOTH_ADMIN");

	            await NativePermission.RequestPermissionAsync("android.permission.ACCESS_FINE_LOCATION");
	            _permissionsGiven.Add("android.permission.ACCESS_FINE_LOCATION");

	            switch (Build.VERSION.SdkInt)
	            {
	                // The range covers Q and R, API 29 and 30 inclusive, and applies only while
	                // IsBluetoothBeingUsedForFirmwareUpdate is true.
	                case >= BuildVersionCodes.Q and <= BuildVersionCodes.R when IsBluetoothBeingUsedForFirmwareUpdate:
	                    await NativePermission.RequestPermissionAsync("android.permission.ACCESS_BACKGROUND_LOCATION");
	                    _permissionsGiven.Add("android.permission.ACCESS_BACKGROUND_LOCATION");
	                    break;
	            }
	        }
	    }

        /// <summary>
        /// Read only on Android 12 and later, to decide whether fine location is requested.
        /// </summary>
        public bool IsBluetoothBeingUsedToFindPhysicalLocation { get; set; }
	}
}
