/*
 * Represents one Bluetooth LE peripheral on Android. It takes in scan advertisements, tracks the
 * connection state and wraps GATT reads and writes for audio, battery, authentication, CPR
 * guidelines, names, serial numbers, DFU maintenance, firmware information and pairing. Properties
 * are stored through the BindableObject GetValue/SetValue pair, so setters log and raise change
 * notifications only when SetValue reports a change. ConnectAsync runs NativeConnectAsync, which
 * opens the GATT and waits for OnConnectionStateChange. It then optionally explores services,
 * authenticates and initialises the CPR meter before the state becomes Connected. Every service
 * lookup goes through ExploreServicesAsync, and several TaskCompletionSource members let
 * concurrent callers share one pending operation.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Java.Lang.Reflect;
using Zalrevel.Ble.AdvertisementInfos;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.CprMeter;
using Zalrevel.Ble.Exceptions;
using Zalrevel.Ble.Firmware;
using Zalrevel.Ble.Guidelines;
using Zalrevel.Ble.Helpers;
using Zalrevel.Ble.Maintenance;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Feedback;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using Zalrevel.Ble.ServiceDefinitions.ModuleInformation;
using Zalrevel.Ble.Specific;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;
using DfuControl = Zalrevel.Ble.ServiceDefinitions.DfuControl;

namespace Zalrevel.Ble
{

    /// <summary>
    /// One instance per advertised address. The internal On… methods are the entry points through
    /// which advertisements and native GATT callbacks update this object. Everything else reads or
    /// writes characteristics on demand and caches the results in bindable properties.
    /// </summary>
    public class Device : BindableObject, Abstraction.IDevice
    {
        /// <summary>
        /// The chained constructor runs first, so Id, Manufacturer and the first advertisement are
        /// already applied when the native BluetoothDevice is taken from the scan result.
        /// CachedName becomes null when the scan result carries no device.
        /// </summary>
        public Device(AdvertisementInfo advertisementInfo) : this(advertisementInfo, isNative: true)
        {
            BluetoothDevice = advertisementInfo.ScanResult.Device;
            CachedName = BluetoothDevice?.Name;
        }

        /// <summary>
        /// This only requests a read. The measured value arrives later through OnReadRemoteRssi.
        /// When no GATT is open, the call does nothing.
        /// </summary>
        internal void TriggerRssiUpdate() => BluetoothGatt?.ReadRemoteRssi();

        #region Advertisement

        /// <summary>
        /// Sets the identity fields and then sends the first advertisement through the same update
        /// path as every later one, so a new device starts in the same state an update would
        /// produce.
        /// </summary>
        internal Device(AdvertisementInfo advertisementInfo, bool isNative = true)
        {
            // The Bluetooth address never changes after construction. It is the key passed to
            // Scanner.Clean, firmware installations and maintenance operations.
            Id = advertisementInfo.BluetoothAddress;
            Manufacturer = advertisementInfo.Manufacturer;

            OnAdvertisementInfoReceived(advertisementInfo);
        }

        public string Id { get; }

        /// <summary>
        /// Starts as Unknown and is only overwritten by advertisements that report a concrete type,
        /// so a later advertisement without a type keeps the last known one.
        /// </summary>
        public ZalrevelDeviceType DeviceType
        {
            get => GetValue(ZalrevelDeviceType.Unknown);
            private set => SetValue(value);
        }

        public ManufacturerIdConstants Manufacturer
        {
            get => GetValue(ManufacturerIdConstants.Unknown);
            private set => SetValue(value);
        }

        /// <summary>
        /// UTC time of the latest advertisement, set by OnAdvertisementInfoReceived and used by
        /// IsIdle.
        /// </summary>
        public DateTime LastSeen
        {
            get => GetValue(default(DateTime));
            internal set => SetValue(value);
        }

        public override string ToString() => $"{DeviceType} {Name} ({Id})";

        /// <summary>
        /// Example: with IdleTimeoutInMilliseconds at 5000 and the last advertisement 6 s ago, the
        /// difference exceeds 5 s and the device is idle. The constructor always sets LastSeen, so
        /// the default value is never compared.
        /// </summary>
        public bool IsIdle => DateTime.UtcNow - LastSeen > TimeSpan.FromMilliseconds(Configuration.Instance.IdleTimeoutInMilliseconds);

        #region From Little and ResusciAnne Advertisement

        /// <summary>
        /// Raised at the end of OnAdvertisementInfoReceived, after every property has taken the new
        /// values. WaitForNewAdvertisementInfoAsync listens to it.
        /// </summary>
        public event EventHandler<AdvertisementInfo> AdvertisementInfoReceived;

        public AdvertisementInfo AdvertisementInfo
        {
            get => GetValue<AdvertisementInfo>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Created lazily on the first extended advertisement from a Little-family device. Later
        /// advertisements merge into the same instance.
        /// </summary>
        public AdvertisedLittleInfo AdvertisedLittleInfo
        {
            get => GetValue<AdvertisedLittleInfo>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Same lazy creation and merging as AdvertisedLittleInfo, for Resusci-family devices.
        /// </summary>
        public AdvertisedResusciInfo AdvertisedResusciInfo
        {
            get => GetValue<AdvertisedResusciInfo>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Filled only when DeviceType is exactly AedTrainerNg.
        /// </summary>
        public AdvertisedAedInfo AdvertisedAedInfo
        {
            get => GetValue<AdvertisedAedInfo>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Keeps the last non-empty GUID list. An advertisement with no service GUIDs leaves the
        /// previous list in place.
        /// </summary>
        public ReadOnlyCollection<Guid> ServicesGuids
        {
            get => GetValue<ReadOnlyCollection<Guid>>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Applies one advertisement to the device and returns the device, so the scanner can use
        /// the result directly. A null argument throws before any state changes. Fields the
        /// advertisement leaves empty keep their previous values.
        /// </summary>
        internal Abstraction.IDevice OnAdvertisementInfoReceived(AdvertisementInfo newInfo)
        {
            AdvertisementInfo = newInfo ?? throw new ArgumentNullException(nameof(newInfo));
            LastSeen = DateTime.UtcNow;
            // Assigning the RSSI also feeds the rolling average that drives SignalStrengthPercent
            // and SignalStrengthEnum.
            SignalStrengthDbm = newInfo.RawSignalStrengthInDBm;

            if (newInfo.ServicesGuids != null && newInfo.ServicesGuids.Any())
            {
                // The advertisement list is wrapped in a read-only view rather than copied.
                ServicesGuids = new ReadOnlyCollection<Guid>(newInfo.ServicesGuids);
            }

            // Set identifying information, so we have a display name if application doesn't find better one later
            if (!string.IsNullOrWhiteSpace(newInfo.DeviceName))
            {
                AdvertisedName = newInfo.DeviceName;
            }

            if (newInfo.DeviceType != ZalrevelDeviceType.Unknown)
            {
                // Assigned before the family checks below, so a type reported in this
                // advertisement already selects the parser.
                DeviceType = newInfo.DeviceType;
            }

            // Parse device capabilities from extra info in advertisement info
            if (newInfo.ExtendedAdvertisementInfo != null)
            {
                // DeviceType may come from an earlier advertisement when this one reports Unknown.
                // The families are checked in a fixed order: Little, then Resusci, then the AED
                // trainer. Any other type ignores the extended data.
                if (ZalrevelDeviceTypes.LittleFamily.Contains(DeviceType))
                {
                    // ??= keeps a single info object per device, and each UpdateValuesFrom call
                    // refreshes it in place.
                    AdvertisedLittleInfo ??= new AdvertisedLittleInfo(this);
                    AdvertisedLittleInfo.UpdateValuesFrom(newInfo.ExtendedAdvertisementInfo);
                    // The serial number parsed from the advertisement feeds SerialNumber only
                    // until a serial number has been read from the characteristic.
                    AdvertisedSerialNumber = AdvertisedLittleInfo.SerialNumber;
                }
                else if (ZalrevelDeviceTypes.ResusciFamily.Contains(DeviceType))
                {
                    AdvertisedResusciInfo ??= new AdvertisedResusciInfo(this);
                    AdvertisedResusciInfo.UpdateValuesFrom(newInfo.ExtendedAdvertisementInfo);
                    AdvertisedSerialNumber = AdvertisedResusciInfo.SerialNumber;
                }
                else if (DeviceType == ZalrevelDeviceType.AedTrainerNg)
                {
                    AdvertisedAedInfo ??= new AdvertisedAedInfo(this);
                    AdvertisedAedInfo.UpdateValuesFrom(newInfo.ExtendedAdvertisementInfo);
                    AdvertisedSerialNumber = AdvertisedAedInfo.SerialNumber;
                }
            }

            // Invoked after all state updates, so handlers and waiters see the new values.
            AdvertisementInfoReceived?.Invoke(this, newInfo);

            return this;
        }

        /// <summary>
        /// Shared by every caller of WaitForNewAdvertisementInfoAsync while it is pending. It is
        /// replaced only after it has completed.
        /// </summary>
        private TaskCompletionSource<AdvertisementInfo> _advertisementInfoTcs;

        /// <summary>
        /// Returns a task that completes with the next advertisement this device receives. A
        /// negative timeout waits without limit. Otherwise the timeout wraps the task returned to
        /// that caller only.
        /// </summary>
        public Task<AdvertisementInfo> WaitForNewAdvertisementInfoAsync(int timeoutInMs = -1)
        {
            // Completes the shared source and then unsubscribes itself, so each wait consumes
            // exactly one advertisement event.
            void OnAdvertisementInfoReceivedLocal(object sender, AdvertisementInfo e)
            {
                _advertisementInfoTcs.TrySetResult(e);
                AdvertisementInfoReceived -= OnAdvertisementInfoReceivedLocal;
            }

            // Only create one Completion Task For all the waiters in case of multiple request simultaneously
            if (_advertisementInfoTcs != null && !_advertisementInfoTcs.Task.IsDone())
            {
                // Joins the wait already in progress instead of subscribing a second handler.
                return timeoutInMs >= 0 
                    ? _advertisementInfoTcs.Task.WithTimeoutInMs(timeoutInMs) 
                    : _advertisementInfoTcs.Task;
            }

            // The source is created before subscribing, so the handler always has a source to
            // complete.
            _advertisementInfoTcs = new TaskCompletionSource<AdvertisementInfo>();
            AdvertisementInfoReceived += OnAdvertisementInfoReceivedLocal;

            return timeoutInMs >= 0 
                ? _advertisementInfoTcs.Task.WithTimeoutInMs(timeoutInMs) 
                : _advertisementInfoTcs.Task;
        }

        #endregion

        #endregion

        #region Audio Level

        /// <summary>
        /// Stored as a fraction from 0 to 1. The default of -1 means it has not been read, or the
        /// device has no audio volume characteristic.
        /// </summary>
        public double AudioVolume
        {
            get => GetValue(-1.0);
            internal set
            {
                if (SetValue(value))
                {
                    this.Info($"AudioVolume : {value}", "Audio");
                }
            }
        }

        /// <summary>
        /// Uses the last value read from the device when there is one, so a change made on the
        /// device itself may not appear here. Example: a stored 75 percent becomes 0.75.
        /// </summary>
        public async Task<double> ReadAudioVolumeAsync()
        {
            if (await FeedbackServiceDefinition.LocalAlertsAudioVolume.CanReadAsync(this))
            {
                var audioVolumeBytes = await FeedbackServiceDefinition.LocalAlertsAudioVolume.ReadAsync(
                    this /* device */,
                    useLastValueIfPreviouslyRead: true);

                AudioVolume = audioVolumeBytes.AudioVolumePercent / 100.0;
            }
            else
            {
                AudioVolume = -1d; // No audio service found
            }

            return AudioVolume;
        }

        /// <summary>
        /// Converts the fraction to a whole percent. For example, 0.756 becomes Math.Round(75.6) =
        /// 76. The method returns silently when the characteristic can't be written. The local
        /// AudioVolume changes only after the write is acknowledged.
        /// </summary>
        public async Task SetAudioVolumeAsync(double audioVolume, bool silentUpdate = false)
        {
            if (await FeedbackServiceDefinition.LocalAlertsAudioVolume
                .CanWriteAsync(this))
            {
                // SilentUpdate is sent to the device along with the percent. BeepAsync clears it
                // for the loud beep and sets it when restoring the previous level.
                var newValue = new LocalAlertsAudioVolume
                {
                    SilentUpdate = silentUpdate,
                    AudioVolumePercent = (byte) Math.Round(audioVolume * 100)
                };

                if (await FeedbackServiceDefinition.LocalAlertsAudioVolume
                    .WriteAsync(this /* device */, newValue))
                {
                    AudioVolume = audioVolume;
                }
            }
        }

        /// <summary>
        /// Reads the current level, plays at 100 percent for one second and then restores the
        /// earlier level. When the read gives -1 (no audio service), nothing is written.
        /// </summary>
        public async Task BeepAsync()
        {
            var oldValue = await ReadAudioVolumeAsync();
            if (AudioVolume >= 0)
            {
                await SetAudioVolumeAsync(1.0, silentUpdate: false);
                await Task.Delay(1000);
                await SetAudioVolumeAsync(oldValue, silentUpdate: true);
            }
        }

        /// <summary>
        /// Typed sound write. It does nothing when the device can't take it.
        /// </summary>
        public async Task PlaySoundAsync(Sound sound)
        {
            if (!await FeedbackServiceDefinition.PlaySound.CanWriteAsync(this))
            {
                return;
            }

            await FeedbackServiceDefinition.PlaySound.WriteAsync(this, sound);
        }

        /// <summary>
        /// Raw variant. It sends the integer's bytes straight to the PlaySound characteristic after
        /// resolving it by hand. A failed write is only logged.
        /// </summary>
        public async Task PlaySoundAsync(int sound)
        {
            if (!await FeedbackServiceDefinition.PlaySound.CanWriteAsync(this))
            {
                return;
            }

            var (service, characteristic) =
                await GetCharacteristicOrDefault(FeedbackServiceDefinition.PlaySound);

            if (service == null || characteristic == null)
            {
                return;
            }

            var responseReceived = await characteristic.WriteValueAsync(sound.ToByteArray());

            if (!responseReceived)
            {
                this.Warn("Failed to write Sound bytes", "Audio");
            }
        }

        #endregion

        #region Authentication

        /// <summary>
        /// Tri-state cache. Null means not yet checked, and true or false records whether the
        /// authentication service exists.
        /// </summary>
        private bool? NeedsAuthentication
        {
            get => GetValue<bool?>(defaultValue: null);
            set
            {
                if (SetValue(value))
                {
                    this.Info($"NeedsAuthentication : {value}", "Authentication");
                }
            }
        }
        /// <summary>
        /// Skips the lookup when a value is cached, unless forceRead is set. CprMeter2 uses its own
        /// authentication service id, and other types use the generic one. HasServiceAsync explores
        /// services first if needed.
        /// </summary>
        private async Task ReadNeedsAuthenticationAsync(bool forceRead = false)
        {
            if (NeedsAuthentication.HasValue && !forceRead)
            {
                return;
            }

            if (DeviceType == ZalrevelDeviceType.CprMeter2)
            {
                NeedsAuthentication = await HasServiceAsync(CprMeterAuthenticationService.Id);
            }
            else
            {
                NeedsAuthentication = await HasServiceAsync(AuthenticationServiceDefinition.Id);
            }
        }



        /// <summary>
        /// Reset to false by OnConnectionStateChanged on every state other than Connected, so each
        /// new connection must authenticate again.
        /// </summary>
        public bool IsAuthenticated
        {
            get => GetValue(false);
            private set
            {
                if (SetValue(value))
                {
                    this.Info($"IsAuthenticated : {value}", "Authentication");
                }
            }
        }
        /// <summary>
        /// Only a true value is cached, so a false value is read again on every call. When the
        /// needed characteristic is missing, the method returns and leaves the property unchanged.
        /// </summary>
        private async Task ReadIsAuthenticatedAsync(bool forceRead = false)
        {
            if (IsAuthenticated && !forceRead)
            {
                return;
            }

            if (DeviceType == ZalrevelDeviceType.CprMeter2)
            {
                var (service, characteristic) =
                    await GetCharacteristicOrDefault(CprMeterAuthenticationService.Response);

                if (service == null || characteristic == null)
                {
                    return;
                }

                // The read passes false, the same argument used for every direct characteristic
                // read in this class.
                var responseBytes = await characteristic.ReadValueAsync(false);
                // A response needs at least three bytes, with 0xE8 first and 0x01 third. Example:
                // [0xE8, any, 0x01] gives true. A two-byte reply gives false without indexing past
                // its end.
                IsAuthenticated = responseBytes.Length >= 3 && responseBytes[0] == 0xE8 && responseBytes[2] == 0x01;
            }
            else
            {
                var (service, characteristic) =
                    await GetCharacteristicOrDefault(AuthenticationServiceDefinition.AuthenticationStatus);

                if (service == null || characteristic == null)
                {
                    return;
                }

                var responseBytes = await characteristic.ReadValueAsync(false);
                // For other devices the status bytes become an AuthenticationStatus, and only
                // Success counts as authenticated.
                var responseEnum = responseBytes.ToEnum<AuthenticationStatus>();

                IsAuthenticated = responseEnum == AuthenticationStatus.Success;
            }
        }


        /// <summary>
        ///   Write authentication command
        /// </summary>
        private async Task WriteAuthenticationBytesAsync()
        {
            // CprMeter2 writes its own key to the command characteristic, and other types write
            // the generic key to the authenticate characteristic. A missing characteristic returns
            // silently, and a failed write is only logged.
            if (DeviceType==ZalrevelDeviceType.CprMeter2)
            {
                var (service, characteristic) =
                    await GetCharacteristicOrDefault(CprMeterAuthenticationService.Command);

                if (service == null || characteristic == null)
                {
                    return;
                }

                var responseReceived = await characteristic.WriteValueAsync(ZalrevelConstants.CprMeterAuthenticationKey);
                if (!responseReceived)
                {
                    this.Warn("Failed to write Authentication bytes", "Authentication");
                }
                // Pauses 2 s after the CprMeter2 command before control returns, so the response
                // characteristic read next in AuthenticateIfNeededAsync comes after that delay.
                await Task.Delay(2000);
            }
            else
            {
                var (service, characteristic) =
                    await GetCharacteristicOrDefault(AuthenticationServiceDefinition.Authenticate);

                if (service == null || characteristic == null)
                {
                    return;
                }

                var responseReceived = await characteristic.WriteValueAsync(ZalrevelConstants.AuthenticationKey);
                if (!responseReceived)
                {
                    this.Warn("Failed to write Authentication bytes", "Authentication");
                }
            }
        }

        /// <summary>
        ///   Authenticate device conditionally
        /// </summary>
        public async Task AuthenticateIfNeededAsync()
        {
            // Connecting is accepted because ConnectAsync calls this while the state is still
            // Connecting.
            if (!IsConnected && !IsConnecting)
            {
                this.Trace("Cannot authenticate because the device hasn't been connected to yet!",
                    "Authentication");
                return;
            }

            // Uses the cached answer after the first check on a device.
            await ReadNeedsAuthenticationAsync();

            // Only an explicit false ends the method here. In every other case the flow continues
            // to the Authenticated check.
            if (NeedsAuthentication.HasValue)
            {
                if (NeedsAuthentication.Value == false)
                {
                    this.Trace("No authentication needed, no authentication service found", "Authentication");
                    return;
                }
            }

            if (IsAuthenticated)
            {
                this.Trace("Already authenticated", "Authentication");
                return;
            }

            // The write is always followed by a forced read, so IsAuthenticated reflects the
            // device's reply. A failure is logged, not thrown.
            await WriteAuthenticationBytesAsync();
            await ReadIsAuthenticatedAsync(forceRead: true);

            this.Info($"Authentication {(IsAuthenticated ? "successful" : "failed")}",
                "Authentication");
        }

        #endregion

        #region Battery Level

        /// <summary>
        /// Stored as a fraction. Each change re-derives BatteryLevelEnum. Example with thresholds
        /// of 0.8, 0.4 and 0.1: 0.85 gives Full, 0.5 gives Good, 0.2 gives Bad and 0.05 gives
        /// Empty. Zero and -1 (no battery service) both give Unknown.
        /// </summary>
        public double BatteryLevelPercent
        {
            get => GetValue(0.0);
            private set
            {
                if (SetValue(value))
                {
                    this.Info($"BatteryLevelPercent : {value:P}", "BatteryLevel");

                    if (value <= 0.0)
                        BatteryLevelEnum = BatteryLevel.Unknown;
                    else if (value >= Configuration.Instance.BatteryLevelFullGoodThreshold)
                        BatteryLevelEnum = BatteryLevel.Full;
                    else if (value >= Configuration.Instance.BatteryLevelGoodBadThreshold)
                        BatteryLevelEnum = BatteryLevel.Good;
                    else if (value >= Configuration.Instance.BatteryLevelBadEmptyThreshold)
                        BatteryLevelEnum = BatteryLevel.Bad;
                    else
                        BatteryLevelEnum = BatteryLevel.Empty;
                }
            }
        }

        /// <summary>
        /// Written only by the BatteryLevelPercent setter. It is logged only when the band changes.
        /// </summary>
        public BatteryLevel BatteryLevelEnum
        {
            get => GetValue(BatteryLevel.Unknown);
            private set
            {
                if (SetValue(value))
                {
                    this.Info($"BatteryLevelEnum : {value}", "BatteryLevel");
                }
            }
        }

        /// <summary>
        /// CprMeter2 reports through CprMeterInterface, and other devices use the standard battery
        /// level characteristic. In both cases a byte of 87 becomes 0.87.
        /// </summary>
        public async Task<double> ReadBatteryLevelAsync()
        {
            if (DeviceType == ZalrevelDeviceType.CprMeter2)
            {
                byte batteryLevelPercent = await CprMeterInterface.GetBatteryLevelAsync();

                BatteryLevelPercent = batteryLevelPercent / 100.0;
            }
            else
            {
                if (await Zalrevel.Ble.ServiceDefinitions.BatteryServiceDefinition.BatteryLevel.CanReadAsync(this))
                {
                    var batteryLevelByte =
                        await Zalrevel.Ble.ServiceDefinitions.BatteryServiceDefinition.BatteryLevel.ReadAsync(
                            this);
                    BatteryLevelPercent = batteryLevelByte / 100.0;
                }
                else
                {
                    BatteryLevelPercent = -1.0; // No battery service found
                }
            }

            return BatteryLevelPercent;
        }

        #endregion

        #region Connection

        /// <summary>
        /// The old value is captured before SetValue so the log shows the transition. Only a real
        /// change calls OnConnectionStateChanged.
        /// </summary>
        public ConnectionState ConnectionState
        {
            get => GetValue(defaultValue: ConnectionState.Disconnected);
            internal set
            {
                var oldValue = ConnectionState;
                if (SetValue(value))
                {
                    this.Info($"ConnectionState {oldValue} => {value}", "Connection");
                    OnConnectionStateChanged(value);
                }
            }
        }
        /// <summary>
        /// Raised from OnConnectionStateChanged when the state becomes Connected, which
        /// ConnectAsync sets only after exploration, authentication and CPR meter setup.
        /// </summary>
        public event EventHandler Connected;
        /// <summary>
        /// Raised on every change to Disconnected, both expected and unexpected.
        /// WriteDfuControlObjectWithResultAsync uses it to treat a disconnection as success.
        /// </summary>
        public event EventHandler Disconnected;
        /// <summary>
        /// Raised only from OnDisconnected when no disconnection was requested and none was flagged
        /// as expected.
        /// </summary>
        public event EventHandler UnexpectedDisconnection;
        public event EventHandler<ConnectionState> ConnectionStateChanged;

        /// <summary>
        /// Refreshes the four derived IsX flags, raises the general event and then the
        /// state-specific events. Any state other than Connected clears IsAuthenticated. The
        /// Scanner is told last, after local handlers have run.
        /// </summary>
        private void OnConnectionStateChanged(ConnectionState connectionState)
        {
            RaisePropertyChanged(nameof(IsConnected));
            RaisePropertyChanged(nameof(IsDisconnected));
            RaisePropertyChanged(nameof(IsConnecting));
            RaisePropertyChanged(nameof(IsDisconnecting));
            ConnectionStateChanged?.Invoke(this, connectionState);

            switch (connectionState)
            {
                case ConnectionState.Connected:
                    this.Info("Connected", "Connection");
                    Connected?.Invoke(this, EventArgs.Empty);
                    break;
                default:
                    IsAuthenticated = false;
                    break;
            }

            switch (connectionState)
            {
                case ConnectionState.Disconnected:
                    this.Info("Disconnected", "Connection");
                    Disconnected?.Invoke(this, EventArgs.Empty);
                    break;
            }

            // The Scanner is notified on every state change, including Connecting and
            // Disconnecting.
            Scanner.Instance.OnDeviceConnectionStateChanged(this, connectionState);
        }

        public bool IsConnected => ConnectionState == ConnectionState.Connected;
        public bool IsDisconnected => ConnectionState == ConnectionState.Disconnected;
        public bool IsConnecting => ConnectionState == ConnectionState.Connecting;
        public bool IsDisconnecting => ConnectionState == ConnectionState.Disconnecting;

        /// <summary>
        ///   Wait during the connection state to reach that state
        /// </summary>
        public async Task WaitForConnectionState(ConnectionState state, int timeout = -1)
        {
            // Returns at once when the state already matches. Otherwise it waits on property
            // changes with the given timeout, where the default of -1 is passed through unchanged.
            if (ConnectionState != state)
            {
                await WaitForPropertyToBeOfValue<ConnectionState>(nameof(ConnectionState), state, timeout,
                    logCategory: "Connection");
            }
        }

        /// <summary>
        /// Shared result for concurrent ConnectAsync calls. It is replaced on each new attempt and
        /// completed after the finally block.
        /// </summary>
        internal TaskCompletionSource<bool> ConnectionTcs { get; set; }

        /// <summary>
        /// Moves the device through Connecting to Connected or back to Disconnected. It never
        /// throws on a failed step: every error becomes a false result.
        /// </summary>
        public async Task<bool> ConnectAsync()
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                this.Trace("Already connected", "Connection");
                return true;
            }

            // A second caller during an attempt awaits the same outcome instead of starting
            // another GATT connection.
            if (ConnectionTcs != null && !ConnectionTcs.Task.IsDone())
            {
                this.Info("Connection task already running", "Connection");
                return await ConnectionTcs.Task;
            }

            // The source exists before the state changes to Connecting, so handlers of that change
            // that call ConnectAsync find it and join.
            ConnectionTcs = new TaskCompletionSource<bool>();
            ConnectionState = ConnectionState.Connecting;

            var success = false;
            try
            {
                AddIsBusy("Connection");

                // A false result is turned into an exception so it follows the same cleanup path
                // as a thrown failure.
                success = await NativeConnectAsync();
                if (!success)
                {
                    throw new Exception("Failed connection");
                }

                // Exploration runs only under this configuration. Otherwise services are
                // discovered lazily by the first lookup.
                if (Configuration.Instance.ServicesExplorationBehavior == ServicesExplorationBehavior.DuringConnection)
                {
                    await ExploreServicesAsync(clearBeforeExploring: true, exploreCharacteristicsToo: true);
                }

                if (Configuration.Instance.AuthenticationBehavior == AuthenticationBehavior.DuringConnection)
                {
                    await AuthenticateIfNeededAsync();
                }

                // Runs after authentication, because the CPR meter exchange goes through
                // characteristics that authentication may unlock.
                if (DeviceType == ZalrevelDeviceType.CprMeter2)
                {
                    await CprMeterInterface.InitializeAsync();
                }

                // Set only after every step succeeds, so Connected subscribers can use services at
                // once.
                ConnectionState = ConnectionState.Connected;
            }
            catch (Exception exception)
            {
                // Any failure sets Disconnected and removes the device from the Scanner.
                this.Error(exception, "Connection");
                success = false;
                ConnectionState = ConnectionState.Disconnected;
                Scanner.Instance.Clean(this);
            }
            finally
            {
                RemoveIsBusy("Connection");
            }
            
            // Completed after the busy key is removed, so joined callers and this caller get the
            // same value.
            ConnectionTcs.TrySetResult(success);
            return success;
        }

        /// <summary>
        /// A non-null value marks a requested disconnection. OnDisconnected uses it to tell
        /// expected disconnections from unexpected ones.
        /// </summary>
        internal TaskCompletionSource<bool> DisconnectionTcs { get; set; }

        /// <summary>
        /// Always sets Disconnected first. It then completes a requested disconnection, logs a
        /// disconnection flagged in advance, or treats the loss as unexpected. In the unexpected
        /// case it reports the status, raises UnexpectedDisconnection and informs the Scanner.
        /// </summary>
        internal void OnDisconnected(BluetoothStatus status = BluetoothStatus.PeripheralDisconnected)
        {
            ConnectionState = ConnectionState.Disconnected;

            if (DisconnectionTcs != null)
            {
                DisconnectionTcs.TrySetResult(true);
            }
            else if (IgnoreNextUnexpectedDisconnection)
            {
                this.Info("Expected 'unexpected' disconnection", "Connection");
            }
            else
            {
                this.Warn("Unexpected disconnection !", "Connection");
                OnBluetoothError(status);
                UnexpectedDisconnection?.Invoke(this, EventArgs.Empty);
                Scanner.Instance.OnUnexpectedDisconnection(this);
                NativeOnUnexpectedDisconnection();
            }

            // The flag covers one disconnection only and is cleared on every path.
            IgnoreNextUnexpectedDisconnection = false;
        }

        internal bool IgnoreNextUnexpectedDisconnection { get; set; }

        /// <summary>
        /// Returns true at once when already disconnected and joins a pending disconnection.
        /// Otherwise it starts one and waits up to 10 s for OnDisconnected to complete it. Any
        /// exception forces the Disconnected state and returns false.
        /// </summary>
        public async Task<bool> DisconnectAsync()
        {
            try
            {
                if (ConnectionState == ConnectionState.Disconnected)
                {
                    return true;
                }

                if (DisconnectionTcs != null && !DisconnectionTcs.Task.IsDone())
                {
                    return await DisconnectionTcs.Task;
                }

                AddIsBusy("Disconnection");

                DisconnectionTcs = new TaskCompletionSource<bool>();
                // Setting Disconnecting before the native call also clears IsAuthenticated.
                ConnectionState = ConnectionState.Disconnecting;

                // A false result from the native layer returns false. The finally block still
                // clears the source and the busy key.
                if (!await NativeDisconnectAsync())
                {
                    return false;
                }
                
                // NativeDisconnectAsync completes from the GATT callback, and this second wait is
                // for OnDisconnected, which runs from that same callback.
                await DisconnectionTcs.Task.WithTimeoutInMs(milliseconds: 10 * 1000);
                return true;
            }
            catch (Exception exception)
            {
                this.Error(exception, "Connection");
                ConnectionState = ConnectionState.Disconnected;
                return false;
            }
            finally
            {
                // Cleared on every path, so a disconnection callback that arrives after this point
                // goes down the unexpected branch unless IgnoreNextUnexpectedDisconnection is set.
                DisconnectionTcs = null;
                RemoveIsBusy("Disconnection");
            }
        }

        /// <summary>
        /// Raised for every non-success status except ConnectionTimeout.
        /// </summary>
        public event EventHandler<BluetoothStatus> BluetoothError;

        /// <summary>
        /// Success is ignored. ConnectionTimeout is only logged and then returns before the Scanner
        /// and the event. The listed statuses are logged with their numeric code. Unlisted statuses
        /// reach the Scanner and the event without a log line.
        /// </summary>
        internal void OnBluetoothError(BluetoothStatus status)
        {
            if (status == BluetoothStatus.Success)
            {
                return;
            }

            switch (status)
            {
                case BluetoothStatus.PeripheralDisconnected:
                case BluetoothStatus.InsufficientAuthentication:
                    this.Warn($"Disconnected itself {status} (Code: {(int) status})", "Connection");
                    break;
                case BluetoothStatus.ConnectionTimeout:
                    this.Warn($"Connection timed out {status} (Code: {(int) status})", "Connection");
                    return;
                case BluetoothStatus.NotConnected:
                    this.Warn($"Bluetooth Adapter Disconnected {status} (Code: {(int) status})", "Connection");
                    break;
            }

            Scanner.Instance.OnBluetoothError(status, this);
            BluetoothError?.Invoke(this, status);
        }

        #endregion

        #region CPR Meter 2

        /// <summary>
        /// Created on first use and bound to this device for its lifetime.
        /// </summary>
        public CprMeterInterface CprMeterInterface => _cprMeterInterface ??= new CprMeterInterface(this);
        private CprMeterInterface _cprMeterInterface;



        /// <summary>
        /// Null until ReadCprMeterSummaryFilesAsync has run on a CprMeter2.
        /// </summary>
        public ReadOnlyCollection<CprMeterSummaryFile> CprMeterSummaryFiles
        {
            get => GetValue<ReadOnlyCollection<CprMeterSummaryFile>>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Other device types get a new empty list and leave CprMeterSummaryFiles untouched.
        /// </summary>
        public async Task<List<CprMeterSummaryFile>> ReadCprMeterSummaryFilesAsync()
        {
            if (DeviceType != ZalrevelDeviceType.CprMeter2)
            {
                return new List<CprMeterSummaryFile>();
            }

            var outputFileData = await CprMeterInterface.ReadSummaryFilesAsync();
            // The returned list is the same list wrapped here, so the caller and the property
            // share it.
            CprMeterSummaryFiles = new ReadOnlyCollection<CprMeterSummaryFile>(outputFileData);

            return outputFileData;
        }

        /// <summary>
        /// Delegates directly to CprMeterInterface, with no device type check.
        /// </summary>
        public Task<CprMeterSessionFile> ReadCprMeterSessionFileAsync(CprMeterSummaryFile cprMeterSummaryFile)
        {
            return CprMeterInterface.ReadSessionFileAsync(cprMeterSummaryFile);
        }

        public Task EraseCprMeterSessionFileAsync(CprMeterSummaryFile cprMeterSummaryFile)
        {
            // Erases the episode folder named by the summary's EpisodeFolderName.
            return CprMeterInterface.EraseEpisodeAsync(cprMeterSummaryFile.EpisodeFolderName);
        }

        public Task EraseAllCprMeterSessionFileAsync()
        {
            // Completes at once for any device other than CprMeter2.
            if (DeviceType != ZalrevelDeviceType.CprMeter2)
            {
                return Task.CompletedTask;
            }

            return CprMeterInterface.EraseAllEpisodesAsync();
        }

        #endregion

        #region Device Busy (Used to keep Device updated)

        /// <summary>
        /// Keys are unique, so several Add calls with the same key are undone by one Remove. IsBusy
        /// is notified even when the set didn't change.
        /// </summary>
        internal void AddIsBusy(string key)
        {
            if (!RunningTasks.Contains(key))
            {
                RunningTasks.Add(key);
            }

            RaisePropertyChanged(nameof(IsBusy));
        }

        internal void RemoveIsBusy(string key)
        {
            if (RunningTasks.Contains(key))
            {
                RunningTasks.Remove(key);
            }

            RaisePropertyChanged(nameof(IsBusy));
        }
        /// <summary>
        /// True while at least one operation key is registered.
        /// </summary>
        public bool IsBusy => RunningTasks.Any();

        /// <summary>
        /// Holds the names of running operations such as "Connection" and "Exploring Services".
        /// </summary>
        internal readonly List<string> RunningTasks = new List<string>();

        #endregion

        #region CPR Guidelines

        /// <summary>
        /// Private mutable store. The public Guidelines view below wraps this same instance, so
        /// updates show through the view.
        /// </summary>
        private ObservableCollection<GuidelineInformation> EditableGuidelines { get; } = new();
        /// <summary>
        /// Created once and cached, so every caller observes the same read-only collection.
        /// </summary>
        public ReadOnlyObservableCollection<GuidelineInformation> Guidelines =>
            _guidelines ??= new ReadOnlyObservableCollection<GuidelineInformation>(EditableGuidelines);
        private ReadOnlyObservableCollection<GuidelineInformation> _guidelines;

        /// <summary>
        /// Set during ReadGuidelinesAsync to the last guideline whose status is active. It isn't
        /// cleared when none is active.
        /// </summary>
        public GuidelineInformation ActiveGuideline
        {
            get => GetValue<GuidelineInformation>(defaultValue: null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Zero means either no readable Available characteristic or no guidelines.
        /// ReadGuidelinesAsync uses the count as the upper bound of 1-based indexes.
        /// </summary>
        public async Task<byte> ReadNumberOfAvailableGuidelinesAsync()
        {
            if (!await GuidelinesServiceDefinition.Available.CanReadAsync(this))
            {
                return 0;
            }

            var available = await GuidelinesServiceDefinition.Available.ReadAsync(this);
            return available;
        }

        /// <summary>
        /// Only checks that the Status characteristic exists. No value is read.
        /// </summary>
        public async Task<bool> ReadHasGuidelinesAsync()
        {
            return await GuidelinesServiceDefinition.Status.HasCharacteristicAsync(this);
        }
        /// <summary>
        /// For each index it stages the guideline, then reads its description and optional details.
        /// It reconciles the result with the cached collection by status number and finally
        /// replaces the collection's contents.
        /// </summary>
        public async Task<ReadOnlyCollection<GuidelineInformation>> ReadGuidelinesAsync(bool withDetails = true)
        {
            var guidelineList = new List<GuidelineInformation>();
            var numberOfAvailableGuidelines = await ReadNumberOfAvailableGuidelinesAsync();

            // Has no guidelines characteristic, or no available guidelines
            if (numberOfAvailableGuidelines == 0)
            {
                return new ReadOnlyCollection<GuidelineInformation>(guidelineList);
            }

            // Refreshes the detection thresholds before the per-guideline reads.
            await ReadCompressionAndVentilationDetectionAsync();

            // Indexes are 1-based. Example: 3 available guidelines give indexes 1, 2 and 3.
            for (int i = 1; i <= numberOfAvailableGuidelines; i++)
            {
                // The Description and detail characteristics read below take no index, so they
                // describe whichever guideline was just staged. Staging must therefore come first
                // for each index.
                var guidelineStatus = await StageGuidelineInformationAsync(Convert.ToByte(i));
                // SingleOrDefault throws if two cached guidelines share a status number.
                var guideline = Guidelines.SingleOrDefault(g => g.Status.Number == guidelineStatus.Number);

                if (guideline != null)
                {
                    guideline.Status = guidelineStatus; // Update memory by this value read

                    // Read-only guidelines keep the description and details already cached.
                    // Writable ones are re-read because their contents can change on the device.
                    if (guidelineStatus.IsReadOnly)
                    {
                        guideline.Description ??= // Cache it
                            await GuidelinesServiceDefinition.Description.TryReadAsync(this, false, null, 3, 700);

                        if (withDetails)
                        {
                            guideline.Details ??= // Cache it
                                await ReadGuidelineDetailsAsync();
                        }
                    }
                    else
                    {
                        guideline.Description = await GuidelinesServiceDefinition.Description.TryReadAsync(this, false, null, 3, 700);
                        if (withDetails)
                        {
                            guideline.Details = await ReadGuidelineDetailsAsync();
                        }
                    }
                }
                else
                {
                    // If not, create it
                    guideline = new GuidelineInformation { Status = guidelineStatus, Description = await GuidelinesServiceDefinition.Description.TryReadAsync(this, false, null, 3, 700) };

                    if (withDetails)
                    {
                        guideline.Details = await ReadGuidelineDetailsAsync();
                    }
                }

                guidelineList.Add(guideline);

                // If several guidelines report active, the last one wins.
                if (guideline.Status.IsActive)
                {
                    ActiveGuideline = guideline;
                }
            }

            // The collection is rebuilt from this pass, so the public view matches the device's
            // current list.
            EditableGuidelines.UpdateFrom(guidelineList);
            return Guidelines;
        }

        /// <summary>
        /// Reads the twelve detail characteristics one after another for the currently staged
        /// guideline, and collects whatever each TryReadAsync returns.
        /// </summary>
        private async Task<GuidelineDetails> ReadGuidelineDetailsAsync()
        {
            // Compression Depth
            var compressionDepthguideline = await GuidelinesServiceDefinition.CompressionDepth.TryReadAsync(this);
            // Compression Release
            var compressionReleaseGuideline = await GuidelinesServiceDefinition.CompressionRelease.TryReadAsync(this);
            // Compression Rate
            var compressionRateGuideline = await GuidelinesServiceDefinition.CompressionRate.TryReadAsync(this);
            // Compression InActivity
            var compressionInactivityGuideline = await GuidelinesServiceDefinition.CompressionInactivity.TryReadAsync(this);
            // Compression Count
            var compressionCountGuideline = await GuidelinesServiceDefinition.CompressionCount.TryReadAsync(this);
            // Compression Hand Position
            var compressionHandPosition = await GuidelinesServiceDefinition.CompressionHandPosition.TryReadAsync(this);

            // Ventilation Volume
            var ventilationVolumeGuideline = await GuidelinesServiceDefinition.VentilationVolume.TryReadAsync(this);
            // Ventilation Rate
            var ventilationRateGuideline = await GuidelinesServiceDefinition.VentilationRate.TryReadAsync(this);
            // Ventilation InflationTime
            var ventilationInflationTimeGuideline = await GuidelinesServiceDefinition.VentilationInflationTime.TryReadAsync(this);
            // Ventilation Count
            var ventilationCountGuideline = await GuidelinesServiceDefinition.VentilationCount.TryReadAsync(this);
            // Ventilation InActivity 
            var ventilationInActivityGuideline = await GuidelinesServiceDefinition.VentilationInactivity.TryReadAsync(this);

            // Pre Ventilation
            var preVentilationGuideline = await GuidelinesServiceDefinition.PreVentilationGuideline.TryReadAsync(this);

            return new GuidelineDetails()
            {
                CompressionDepthGuideline = compressionDepthguideline,
                CompressionReleaseGuideline = compressionReleaseGuideline,
                CompressionRateGuideline = compressionRateGuideline,
                CompressionInactivityGuideline = compressionInactivityGuideline,
                CompressionCountGuideline = compressionCountGuideline,
                CompressionHandPosition = compressionHandPosition,

                VentilationVolumeGuideline = ventilationVolumeGuideline,
                VentilationRateGuideline = ventilationRateGuideline,
                VentilationInflationTimeGuideline = ventilationInflationTimeGuideline,
                VentilationCountGuideline = ventilationCountGuideline,
                VentilationInactivity = ventilationInActivityGuideline,
                PreVentilationGuideline = preVentilationGuideline
            };
        }

        /// <summary>
        /// Writes the same twelve characteristics in the same order for the currently staged
        /// guideline. TryWriteAsync results are not checked.
        /// </summary>
        private async Task WriteGuidelineInformationAsync(CustomGuidelineDetails guidelineDetails)
        {
            await GuidelinesServiceDefinition.CompressionDepth.TryWriteAsync(this, guidelineDetails.CompressionDepthGuideline);

            await GuidelinesServiceDefinition.CompressionRelease.TryWriteAsync(this, guidelineDetails.CompressionReleaseGuideline);

            await GuidelinesServiceDefinition.CompressionRate.TryWriteAsync(this, guidelineDetails.CompressionRateGuideline);

            await GuidelinesServiceDefinition.CompressionInactivity.TryWriteAsync(this, guidelineDetails.CompressionInactivityGuideline);

            await GuidelinesServiceDefinition.CompressionCount.TryWriteAsync(this, guidelineDetails.CompressionCountGuideline);

            await GuidelinesServiceDefinition.CompressionHandPosition.TryWriteAsync(this, guidelineDetails.CompressionHandPosition);

            await GuidelinesServiceDefinition.VentilationVolume.TryWriteAsync(this, guidelineDetails.VentilationVolumeGuideline);

            await GuidelinesServiceDefinition.VentilationRate.TryWriteAsync(this, guidelineDetails.VentilationRateGuideline);

            await GuidelinesServiceDefinition.VentilationInflationTime.TryWriteAsync(this, guidelineDetails.VentilationInflationTimeGuideline);

            await GuidelinesServiceDefinition.VentilationCount.TryWriteAsync(this, guidelineDetails.VentilationCountGuideline);

            await GuidelinesServiceDefinition.VentilationInactivity.TryWriteAsync(this, guidelineDetails.VentilationInactivity);

            await GuidelinesServiceDefinition.PreVentilationGuideline.TryWriteAsync(this, guidelineDetails.PreVentilationGuideline);
        }

        /// <summary>
        /// Reads the list without details when none is cached, and picks the first non-user-defined
        /// guideline from the organisation. It activates it by its description number, then reloads
        /// the list with details. It throws when there is no match.
        /// </summary>
        public async Task ActivateOfficialGuidelineAsync(GuidelinesOrganisation guidelinesOrganisation)
        {
            if (!Guidelines.Any())
            {
                await ReadGuidelinesAsync(false);
            }

            var guidelineNumber = Guidelines.FirstOrDefault(g => g.Description.Organization == guidelinesOrganisation && !g.Description.IsUserDefined);

            if (guidelineNumber != null)
            {
                // The Activation characteristic takes the guideline number from its description.
                await GuidelinesServiceDefinition.Activation.WriteAsync(this, Convert.ToByte(guidelineNumber.Description.Number));
                await ReadGuidelinesAsync();
            }
            else
            {
                throw new Exception($"Could not find a guideline for {guidelinesOrganisation}");
            }
        }

        /// <summary>
        /// Same flow as ActivateOfficialGuidelineAsync, but the match is the guideline whose status
        /// is marked default.
        /// </summary>
        public async Task ActivateDefaultGuidelineAsync()
        {
            if (!Guidelines.Any())
            {
                await ReadGuidelinesAsync(false);
            }

            var guidelineNumber = Guidelines.FirstOrDefault(g => g.Status.IsDefault);

            if (guidelineNumber != null)
            {
                await GuidelinesServiceDefinition.Activation.WriteAsync(this, Convert.ToByte(guidelineNumber.Description.Number));
                await ReadGuidelinesAsync();
            }
            else
            {
                throw new Exception("Could not find a default guideline");
            }
        }

        /// <summary>
        /// Order matters. It picks the slot, writes the description, stages that slot so the detail
        /// writes target it, writes the details, activates the slot and reloads the list.
        /// </summary>
        public async Task ActivateCustomGuidelineAsync(
            CustomGuidelineDetails guidelineDetails,
            GuidelinesOrganisation organisation = GuidelinesOrganisation.OrgNotApplicable,
            GeographicRegion region = GeographicRegion.RegionNotApplicable,
            PatientAgeType patientAgeType = PatientAgeType.Other)
        {
            var guidelineNumber = await GetCustomGuidelineIndexAsync();

            // The date fields and Year all come from the current UTC date.
            var description = new GuidelinesDescription()
            {
                GeographicRegion = region,
                Organization = organisation,
                ModifiedDay = (byte)DateTime.UtcNow.Day,
                ModifiedMonth = (byte)DateTime.UtcNow.Month,
                ModifiedYear = (ushort)DateTime.UtcNow.Year,
                Number = guidelineNumber,
                IsUserDefined = true,
                Year = (ushort)DateTime.UtcNow.Year,
                PatientAgeType = patientAgeType
            };

            await GuidelinesServiceDefinition.Description.WriteAsync(this, description);
            await StageGuidelineInformationAsync(description.Number);
            await WriteGuidelineInformationAsync(guidelineDetails);
            await GuidelinesServiceDefinition.Activation.WriteAsync(this, Convert.ToByte(description.Number));
            await ReadGuidelinesAsync();
        }

        // 20.6 adds more guidelines, to be safe get the actual guideline from the device.
        private async Task<byte> GetCustomGuidelineIndexAsync()
        {
            // Not read guidelines yet
            if (!Guidelines.Any())
            {
                // With nothing cached, the slot after the device's count is used. Example: 4
                // available gives slot 5.
                var generositySimple = Convert.ToByte(await ReadNumberOfAvailableGuidelinesAsync());

                return (byte)(generositySimple + 1);
            }

            // Already have a custom guideline
            if (Guidelines.Any(g => g.Description.IsUserDefined))
            {
                // An existing user-defined guideline keeps its slot, so a new custom guideline
                // overwrites it instead of adding another.
                return Guidelines.First(g => g.Description.IsUserDefined).Description.Number;
            }

            // Custom guideline doesn't exist
            return (byte)(Guidelines.Count + 1);
        }

        /// <summary>
        /// The status notification is subscribed before the index is written, so the reply cannot
        /// be missed. A device that sends no status within 10 s ends the wait with a
        /// TimeoutException.
        /// </summary>
        private async Task<GuidelinesStatus> StageGuidelineInformationAsync(byte guidelineIndex)
        {
            // Each call has its own source, so overlapping stagings do not share results.
            var taskCompletionSource = new TaskCompletionSource<GuidelinesStatus>();
            // TrySetResult keeps the first status and ignores later notifications.
            void OnStatusReceived(GuidelinesStatus result) => taskCompletionSource.TrySetResult(result);

            await GuidelinesServiceDefinition.Status.SubscribeAsync(this, OnStatusReceived);
            // The device replies to the index write with a status notification for that guideline.
            await GuidelinesServiceDefinition.Enumeration.WriteAsync(this, Convert.ToByte(guidelineIndex));
            GuidelinesStatus output = await taskCompletionSource.Task.WithTimeoutInMs(10 * 1000);

            await GuidelinesServiceDefinition.Status.UnsubscribeAsync(this, OnStatusReceived);

            return output;
        }

        #endregion

        #region Name
        /// <summary>
        /// Set from advertisements and by RenameAsync. An empty value is not logged, but the Name
        /// change is still raised.
        /// </summary>
        public string AdvertisedName
        {
            get => GetValue(string.Empty);
            private set
            {
                if (SetValue(value))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        this.Info("AdvertisedName : " + value, "Name");
                    }

                    RaisePropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Precedence: advertised name, then cached name, then the placeholder. Example: an empty
        /// advertised name and a cached "Anne" give "Anne". Both blank give "No name".
        /// </summary>
        public string Name =>
            !string.IsNullOrWhiteSpace(AdvertisedName) ? AdvertisedName :
            !string.IsNullOrWhiteSpace(CachedName) ? CachedName :
            DefaultEmptyNamePlaceholder;

        private const string DefaultEmptyNamePlaceholder = "No name";

        /// <summary>
        /// Taken from the native device name at construction and updated by RenameAsync. It
        /// notifies Name on change because Name depends on it.
        /// </summary>
        public string CachedName
        {
            get => GetValue(string.Empty);
            private set
            {
                if (SetValue(value))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        this.Info("CachedName : " + value, "Name");
                    }

                    RaisePropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        ///   Renames a device
        /// </summary>
        public async Task RenameAsync(string newName)
        {
            // Returns silently when the name characteristic can't be written or the write isn't
            // acknowledged.
            if (!await DeviceServiceDefinition.DeviceName.CanWriteAsync(this))
            {
                return;
            }

            if (!await DeviceServiceDefinition.DeviceName.WriteAsync(this, newName))
            {
                return;
            }

            // Both local names are updated so Name reflects the new value without waiting for the
            // next advertisement.
            CachedName = newName;
            AdvertisedName = newName;
        }

        #endregion

        #region Serial Number

        /// <summary>
        /// The characteristic value wins over the advertised one. When both are blank the result is
        /// an empty string, never null.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CharacteristicSerialNumber))
                {
                    return CharacteristicSerialNumber;
                }

                return !string.IsNullOrWhiteSpace(AdvertisedSerialNumber) ? AdvertisedSerialNumber : "";
            }
        }

        /// <summary>
        /// Written only from extended advertisement data. It notifies SerialNumber because
        /// SerialNumber depends on it.
        /// </summary>
        public string AdvertisedSerialNumber
        {
            get => GetValue(string.Empty);
            private set
            {
                if (SetValue(value))
                {
                    this.Info("AdvertisedSerialNumber : " + value, "SerialNumber");
                    RaisePropertyChanged(nameof(SerialNumber));
                }
            }
        }

        /// <summary>
        /// Written only by ReadSerialNumberAsync. Once non-blank it takes precedence in
        /// SerialNumber.
        /// </summary>
        public string CharacteristicSerialNumber
        {
            get => GetValue(string.Empty);
            private set
            {
                if (SetValue(value))
                {
                    this.Info("CharacteristicSerialNumber : " + value, "SerialNumber");
                    RaisePropertyChanged(nameof(SerialNumber));
                }
            }
        }

        /// <summary>
        /// Reads fresh from the device on each call. When the characteristic can't be read, it
        /// returns whatever was last stored, which may be empty.
        /// </summary>
        public async Task<string> ReadSerialNumberAsync()
        {
            if (!await DeviceInformationServiceDefinition.SerialNumber.CanReadAsync(this))
            {
                return CharacteristicSerialNumber;
            }

            CharacteristicSerialNumber =
                await DeviceInformationServiceDefinition.SerialNumber.ReadAsync(
                    this /* device */,
                    useLastValueIfPreviouslyRead: false);

            return CharacteristicSerialNumber;
        }

        #endregion

        #region Maintenance

        /// <summary>
        /// Derived only from whether a maintenance operation factory is stored.
        /// </summary>
        public bool IsMaintenanceRequired
        {
            get => GetValue(defaultValue: false);
            private set
            {
                if (SetValue(value))
                {
                    this.Info($"IsMaintenanceRequired : {value}", "Maintenance");
                }
            }
        }

        /// <summary>
        /// Stores a factory instead of an operation, so the operation is built when requested.
        /// Setting it also updates IsMaintenanceRequired.
        /// </summary>
        private Func<MaintenanceOperation> MaintenanceOperationFeeder
        {
            get => GetValue<Func<MaintenanceOperation>>(null);
            set
            {
                if (SetValue(value))
                {
                    IsMaintenanceRequired = value != null;
                }
            }
        }

        public MaintenanceOperation GetRequiredMaintenanceOperation()
        {
            // Function "MaintenanceOperationFeeder" is defined when we know which MaintenanceOperation is required
            return MaintenanceOperationFeeder();
        }

        /// <summary>
        ///   Whether the device is in DFU mode
        /// </summary>
        public bool IsInDfuMode
        {
            // The setter is public. Inside this class it is written only by ReadIsInDfuModeAsync.
            get => GetValue(false);
            set
            {
                if (SetValue(value))
                {
                    this.Info($"IsInDfuMode : {value}", "Maintenance");
                }
            }
        }

        /// <summary>
        ///   Read whether the device is in DFU mode
        /// </summary>
        public async Task<bool> ReadIsInDfuModeAsync()
        {
            // Check if Legacy DFU Service is present
            if (await LegacyDfuServiceDefinition.LegacyDfuVersion.HasCharacteristicAsync(this) &&
                await LegacyDfuServiceDefinition.LegacyDfuVersion.CanReadAsync(this))
            {
                // The legacy DFU version check runs first. A value of exactly [1, 0] means normal
                // mode and ends the check. Any other value only logs a warning and falls through
                // to the next check.
                var legacyDfuVersion =
                    await LegacyDfuServiceDefinition.LegacyDfuVersion.ReadAsync(this);
                if (legacyDfuVersion.Length == 2 && legacyDfuVersion[0] == 1 && legacyDfuVersion[1] == 0)
                {
                    IsInDfuMode = false;
                    return false;
                }

                this.Warn(
                    $"Potentially in DFU mode : {LegacyDfuServiceDefinition.LegacyDfuVersion}={legacyDfuVersion.ToDebugString()}",
                    "Maintenance");
            }

            // Check if Legacy DFU Packet characteristics is present
            if (await LegacyDfuServiceDefinition.LegacyDfuPacket.HasCharacteristicAsync(this))
            {
                // The legacy packet characteristic settles it: the device is in DFU mode. The
                // maintenance operation depends on the device type.
                this.Warn(
                    $"In DFU mode : {LegacyDfuServiceDefinition.LegacyDfuPacket} is present, device will disconnect itself soon",
                    "Maintenance");

                switch (DeviceType)
                {
                    // The when guard matches any Little-family type.
                    case var littleDeviceType when ZalrevelDeviceTypes.LittleFamily.Contains(littleDeviceType):
                        this.Warn("In DFU mode : REQUIRES LITTLE FIRMWARE RE-INSTALLATION", "Maintenance");
                        // Picks the newest Main package whose compatible types include this
                        // device. HasFlag means CompatibleDeviceTypes is a flags value.
                        var package = FirmwarePackages.KnownFirmwarePackages
                            .OfType<ZalrevelFirmwarePackage>()
                            .Where(p => p.CompatibleDeviceTypes.HasFlag(DeviceType) &&
                                        p.FirmwarePackageType == FirmwarePackageType.Main)
                            .OrderByDescending(p => p.Version)
                            .FirstOrDefault();

                        // Without a package the device is still reported in DFU mode, but no
                        // maintenance operation is stored.
                        if (package == null)
                        {
                            this.Warn($"No package found for {DeviceType}", "Maintenance");
                            break;
                        }

                        MaintenanceOperationFeeder = () => new FirmwareInstallationOnLittle(Id, package);
                        break;

                    case ZalrevelDeviceType.ResusciAnneMk2:
                        this.Warn("In DFU mode : REQUIRES TO SEND EXIT DFU BYTES", "Maintenance");
                        // For this model the maintenance operation sends the exit-DFU command.
                        MaintenanceOperationFeeder = () => new ExitDfuMaintenanceOperation(Id);
                        break;

                    default:
                        // Other types get an operation built for this device id but with no work.
                        MaintenanceOperationFeeder = () => new EmptyMaintenanceOperation(Id);
                        break;
                }

                IsInDfuMode = true;
                return true;
            }

            // Check 3 services or less in Maintenance Mode
            int servicesCount;
            try
            {
                // The last check counts services. If exploration fails, the method returns the
                // previous IsInDfuMode without changing it.
                await ExploreServicesAsync();
                servicesCount = Services.Count;
            }
            catch (Exception exception)
            {
                this.Warn("", "Maintenance", exception);
                return IsInDfuMode;
            }
            // Three or fewer services count as maintenance mode. Example: 3 services gives true, 4
            // gives false.
            if (servicesCount <= 3)
            {
                this.Trace($"In DFU mode : {servicesCount} services are present", "Maintenance");
                IsInDfuMode = true;
                MaintenanceOperationFeeder = () => new EmptyMaintenanceOperation(Id);
                return true;
            }

            IsInDfuMode = false;
            return false;
        }

        /// <summary>
        ///   Enter DFU mode
        /// </summary>
        public async Task<bool> EnterDfuModeAsync(
            CanModuleNodeId canModuleNodeId,
            FirmwareLevel firmwareLevel, 
            bool shouldExitDfuModeAfterUpdate)
        {
            this.Info($"Entering DFU mode for {canModuleNodeId} ({(byte) canModuleNodeId}), {firmwareLevel} ({(byte)firmwareLevel}), shouldExitDfuModeAfterUpdate={shouldExitDfuModeAfterUpdate} ", "Maintenance");
            // Waits for the device's control response, or for a disconnection, which counts as
            // success. The device is then dropped from the Scanner whatever the result.
            var result = await WriteDfuControlObjectWithResultAsync(new DfuControl.DfuControlObject(
                isInitDfuMode: true, 
                nodeId: canModuleNodeId, 
                firmwareLevel: firmwareLevel, 
                shouldExitDfuModeAfterUpdate: shouldExitDfuModeAfterUpdate));
            Scanner.Instance.Clean(Id);

            return result == DfuControlResult.Success;
        }

        /// <summary>
        ///   Exit DFU mode
        /// </summary>
        public async Task<bool> ExitDfuModeAsync()
        {
            this.Info("Exiting DFU mode", "Maintenance");

            // An object with isInitDfuMode false asks the device to leave DFU mode. The Scanner
            // entry is cleaned afterwards, as on entry.
            var result = await WriteDfuControlObjectWithResultAsync(new DfuControl.DfuControlObject(isInitDfuMode: false));
            Scanner.Instance.Clean(Id);

            return result == DfuControlResult.Success;
        }

        /// <summary>
        /// Non-null only while a write-with-result is in flight. Concurrent callers use it to join
        /// that write.
        /// </summary>
        private TaskCompletionSource<DfuControlResult> DfuControlWriteTcs { get; set; }


        /// <summary>
        ///   Writes a DFU 'Control' Object
        /// </summary>
        public async Task<bool> WriteDfuControlObjectAsync(DfuControl.DfuControlObject dfuObject)
        {
            // Returns false without writing when the control characteristic can't be written.
            if (!await DfuSupplementalServiceDefinition.DfuControl.CanWriteAsync(this))
            {
                return false;
            }

            this.Info($"Writing {dfuObject}", "Maintenance");

            // The result only reports that the write was acknowledged. The device's answer comes
            // separately on ControlResponse.
            var responseReceived = await DfuSupplementalServiceDefinition.DfuControl.WriteAsync(this /* device */, dfuObject);
            if (!responseReceived)
            {
                this.Warn("Failed to write bytes", "FirmwareInstallation");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The notification subscription is made before the write so the answer can't be missed.
        /// The result stays TargetNotSupported when the write fails. A caller arriving during a
        /// pending write waits on the same source with no timeout of its own.
        /// </summary>
        public async Task<DfuControlResult> WriteDfuControlObjectWithResultAsync(DfuControl.DfuControlObject dfuObject)
        {
            var result = DfuControlResult.TargetNotSupported;
            if (DfuControlWriteTcs == null)
            {
                DfuControlWriteTcs = new TaskCompletionSource<DfuControlResult>();
                await DfuSupplementalServiceDefinition.ControlResponse.SubscribeAsync(this, OnDfuControlNotificationReceived);

                if (await WriteDfuControlObjectAsync(dfuObject))
                {
                    // Device might disconnect itself while changing mode
                    void OnDisconnect(object sender, EventArgs e)
                    {
                        // The device may drop the link instead of answering, so a disconnection
                        // completes the wait as Success.
                        DfuControlWriteTcs?.TrySetResult(DfuControlResult.Success);
                        Disconnected -= OnDisconnect;
                    }
                    Disconnected += OnDisconnect;

                    // The first of a notification, a disconnection or the 10 s timeout decides the
                    // result.
                    result = await DfuControlWriteTcs.Task.WithTimeoutInMs(10 * 1000);
                }
                this.Info($"Response = {result}", "Maintenance");
                await DfuSupplementalServiceDefinition.ControlResponse.UnsubscribeAsync(this, OnDfuControlNotificationReceived);

                // Cleared after unsubscribing, so the next call starts a fresh exchange.
                DfuControlWriteTcs = null;
            }
            else
            {
                result = await DfuControlWriteTcs.Task;
            }

            return result;
        }

        private void OnDfuControlNotificationReceived(DfuControlResult newValue)
        {
            // Later notifications are ignored once the source has completed or has been cleared.
            DfuControlWriteTcs?.TrySetResult(newValue);
        }

        #endregion

        #region Firmware

        /// <summary>
        ///   Get required firmware module to update
        /// </summary>
        public FirmwareModule GetNextModuleToUpdate()
        {
            // Returns next module to install
            // Main unit first then other parts
            return FirmwareModules
                .OrderBy((FirmwareModule m) => m.FirmwareModuleType)
                .FirstOrDefault(m => m.IsUpdateAvailable);
        }
        /// <summary>
        /// Rejects an installation built for another device id and marks the device Updating. It
        /// logs and rethrows any failure. On every path it waits 2 s and then removes the device
        /// from the Scanner.
        /// </summary>
        public async Task RunFirmwareInstallationAsync(FirmwareInstallation firmwareInstallation)
        {
            if (firmwareInstallation.DeviceId != Id)
            {
                throw new ArgumentException(
                    "firmwareInstallation.DeviceId != Id | This firmware installation is not for this device");
            }

            FirmwareUpdateState = FirmwareUpdateState.Updating;
            try
            {
                await firmwareInstallation.RunAsync();
            }
            catch (Exception exception)
            {
                this.Error(exception);
                throw;
            }
            finally
            {
                // The pause comes before the Scanner cleanup on both the success and the failure
                // path.
                await Task.Delay(2000);
                Scanner.Instance.Clean(Id);
            }
        }

        /// <summary>
        ///   Firmware Update State 
        /// </summary>
        public FirmwareUpdateState FirmwareUpdateState
        {
            // Derived by the FirmwareModules setter and set to Updating by
            // RunFirmwareInstallationAsync.
            get => GetValue(defaultValue: FirmwareUpdateState.NoUpdateNeeded);
            private set
            {
                if (SetValue(value))
                {
                    this.Info($"FirmwareUpdateState : {value}", "FirmwareInformationReading");
                }
            }
        }

        /// <summary>
        /// Each change rebuilds FirmwareModules, because the Main module's version comes from here.
        /// </summary>
        public Version FirmwareVersion
        {
            get => GetValue<Version>(defaultValue: null);
            private set
            {
                if (!SetValue(value))
                {
                    return;
                }

                this.Info($"FirmwareVersion : {value}", "FirmwareInformationReading");
                UpdateListOfFirmwareModules();
            }
        }

        /// <summary>
        /// When the revision can't be read, the method returns the stored version, which may be
        /// null.
        /// </summary>
        public async Task<Version> ReadFirmwareVersionAsync()
        {
            if (!await DeviceInformationServiceDefinition.FirmwareRevision.CanReadAsync(this))
            {
                return FirmwareVersion;
            }

            FirmwareVersion =
                await DeviceInformationServiceDefinition.FirmwareRevision.ReadAsync(this);

            return FirmwareVersion;
        }

        /// <summary>
        /// Changing it doesn't rebuild FirmwareModules. ReadFirmwareInformationAsync reads it
        /// before the CAN module definitions, whose setter rebuilds the list with it.
        /// </summary>
        public Version SoftwareRevision
        {
            get => GetValue<Version>(defaultValue: null);
            protected set
            {
                if (SetValue(value))
                {
                    this.Info($"SoftwareRevision : {value}", "FirmwareInformationReading");
                }
            }
        }

        public async Task<Version> ReadSoftwareRevisionAsync()
        {
            if (!await DeviceInformationServiceDefinition.SoftwareRevision.CanReadAsync(this))
            {
                return SoftwareRevision;
            }

            SoftwareRevision =
                await DeviceInformationServiceDefinition.SoftwareRevision.ReadAsync(this);

            return SoftwareRevision;
        }

        /// <summary>
        /// Not used in the module list. It is read for information only.
        /// </summary>
        public string HardwareRevision
        {
            get => GetValue<string>(defaultValue: null);
            protected set
            {
                if (SetValue(value))
                {
                    this.Info("HardwareVersion : " + value, "FirmwareInformationReading");
                }
            }
        }

        public async Task<string> ReadHardwareVersionAsync()
        {
            if (!await DeviceInformationServiceDefinition.HardwareRevision.CanReadAsync(this))
            {
                return HardwareRevision;
            }

            HardwareRevision =
                await DeviceInformationServiceDefinition.HardwareRevision.ReadAsync(this);

            return HardwareRevision;
        }

        public ReadOnlyCollection<CanModuleDefinition> CanModuleDefinitions
        {
            // Defaults to an empty collection, so UpdateListOfFirmwareModules can iterate it
            // before any read.
            get => GetValue<ReadOnlyCollection<CanModuleDefinition>>(new ReadOnlyCollection<CanModuleDefinition>(new List<CanModuleDefinition>()));
            private set
            {
                if (!SetValue(value))
                {
                    return;
                }

                this.Info($"CanModuleDefinitions found : {value.Count}", "FirmwareInformationReading");
                UpdateListOfFirmwareModules();
            }
        }

        /// <summary>
        ///   Read Module Definitions
        /// </summary>
        public async Task<ReadOnlyCollection<CanModuleDefinition>> ReadCanModuleDefinitionsAsync()
        {
            // The capacity of 4 is only an initial size. The list grows as needed.
            var output = new List<CanModuleDefinition>(4);

            // Every module exposes its own module information service with the same id, so several
            // services can match.
            var moduleInformationServices =
                await GetServicesAsync(ModuleInformationServiceDefinition.Id);
            foreach (var service in moduleInformationServices)
            {
                var descriptionCharacteristic =
                    await service.GetCharacteristicOrDefaultAsync(
                        ModuleInformationServiceDefinition.ModuleDescription
                            .CharacteristicId);

                // A service without a description characteristic is logged and skipped.
                if (descriptionCharacteristic == null)
                {
                    this.Warn(
                        $"{service} has been found but {ModuleInformationServiceDefinition.ModuleDescription} wasn't found",
                        "FirmwareInformationReading");
                    continue;
                }

                var descriptionBytes = await descriptionCharacteristic.ReadValueAsync(false);
                // Descriptions that fail to parse are dropped without a log.
                if (CanModuleDefinition.TryParseFromBytes(descriptionBytes, out var canModuleDefinition))
                {
                    output.Add(canModuleDefinition);
                }
            }

            CanModuleDefinitions = new ReadOnlyCollection<CanModuleDefinition>(output);
            return CanModuleDefinitions;
        }

        /// <summary>
        /// Null until a module list is built. Each change sets the update state from whether any
        /// module has an update.
        /// </summary>
        public ReadOnlyCollection<FirmwareModule> FirmwareModules
        {
            get => GetValue<ReadOnlyCollection<FirmwareModule>>(defaultValue: null);
            private set
            {
                if (!SetValue(value))
                {
                    return;
                }

                // Example: if one CAN module reports an update, the state becomes UpdatePending.
                // Otherwise it becomes NoUpdateNeeded.
                FirmwareUpdateState = FirmwareModules.Any(f => f.IsUpdateAvailable)
                    ? FirmwareUpdateState.UpdatePending
                    : FirmwareUpdateState.NoUpdateNeeded;
            }
        }

        /// <summary>
        ///   Builds a list of the software modules found in the device / sensor
        /// </summary>
        private void UpdateListOfFirmwareModules()
        {
            // The Main module always comes first and takes FirmwareVersion, which may still be
            // null.
            var moduleList = new List<FirmwareModule>(CanModuleDefinitions.Count + 1) {
                new FirmwareModule(Id, DeviceType, FirmwareModuleType.Main, FirmwareVersion)
            }; // Main unit from firmwareVersion

            // CprMeter2 adds its BLE module, versioned by SoftwareRevision.
            if (DeviceType == ZalrevelDeviceType.CprMeter2)
            {
                moduleList.Add(new FirmwareModule(Id, DeviceType, FirmwareModuleType.CprMeterBle,
                    SoftwareRevision));
            }

            var moduleListReadOnly = new List<FirmwareModule>(moduleList);

            foreach (var canModule in CanModuleDefinitions)
            {
                if (canModule.IsCanModule)
                {
                    // A real CAN module carries its application, library, node, board and library
                    // ids.
                    var fm = new FirmwareModule(Id, DeviceType, canModule.ApplicationVersion, canModule.CanLibVersion, canModule.ModuleApplicationId, canModule.ModuleNodeId, 
                        canModule.ModuleBoardType, canModule.ModuleCanLibId);
                    
                    moduleListReadOnly.Add(fm);
                }
                else
                {
                    // A definition that isn't a CAN module is recorded as the CanMain module with
                    // only its application version.
                    var fm = new FirmwareModule(Id, DeviceType, FirmwareModuleType.CanMain,
                        canModule.ApplicationVersion);
                    moduleListReadOnly.Add(fm);
                }
            }

            FirmwareModules = new ReadOnlyCollection<FirmwareModule>(moduleListReadOnly.ToList());

            // Find module if any requires firmware reInstall
            var emptyVersion = new Version(0, 0, 0, 0);
            FirmwareModule firmwareModuleRequiringInstall = FirmwareModules
                .OrderBy(module => module.FirmwareModuleType)
                .FirstOrDefault(module =>
                    (module.Version ?? emptyVersion).Equals(emptyVersion) ||
                    (module.FirmwareModuleType == FirmwareModuleType.CanModule && 
                     module.LibVersion.Equals(emptyVersion)));

            if (firmwareModuleRequiringInstall != null)
            {
                this.Warn($"In DFU mode : REQUIRES FIRMWARE RE-INSTALLATION OF {firmwareModuleRequiringInstall}",
                    "Maintenance");
                // The factory is set only when a module qualifies. An earlier factory stays in
                // place otherwise.
                MaintenanceOperationFeeder =
                    () => FirmwareInstallation.ForModule(firmwareModuleRequiringInstall);
            }
        }

        /// <summary>
        /// The order matters: the first two values feed the module list, and the final CAN read
        /// rebuilds it with everything already read.
        /// </summary>
        public async Task<ReadOnlyCollection<FirmwareModule>> ReadFirmwareInformationAsync()
        {
            await ReadFirmwareVersionAsync();
            await ReadSoftwareRevisionAsync();
            await ReadHardwareVersionAsync();
            await ReadCanModuleDefinitionsAsync();

            return FirmwareModules;
        }

        /// <summary>
        ///   Ventilation detection
        /// </summary> 
        public ushort VentilationDetection
        {
            // Keeps 50 until ReadCompressionAndVentilationDetectionAsync reads a value from the
            // device.
            get => GetValue((ushort)50);
            set => SetValue(value);
        }

        /// <summary>
        ///   Compression detection minimum depth 
        /// </summary>
        public byte CompressionDetectionMinimumDepth
        {
            // Keeps 10 until read from the device.
            get => GetValue((byte)10);
            set => SetValue(value);
        }

        /// <summary>
        ///   Compression detection minimum force 
        /// </summary>
        public byte CompressionDetectionMinimumForce
        {
            // Keeps 0 until read from the device.
            get => GetValue((byte)0);
            set => SetValue(value);
        }

        /// <summary>
        ///   Update compression and ventilation detections from device
        /// </summary>
        public async Task ReadCompressionAndVentilationDetectionAsync()
        {
            // The two parts are independent, and either characteristic may be absent. Compression
            // values change only when the read returns an object.
            if (await GuidelinesServiceDefinition.CompressionDetection.HasCharacteristicAsync(this))
            {
                var detections =
                    await GuidelinesServiceDefinition.CompressionDetection.TryReadAsync(this);

                if (detections != null)
                {
                    CompressionDetectionMinimumDepth = detections.MinimumDepthForCompressionDetection;
                    CompressionDetectionMinimumForce = detections.MinimumForceForCompressionDetection;
                }
            }

            if (await GuidelinesServiceDefinition.VentilationDetection.HasCharacteristicAsync(this))
            {
                var detections =
                    await GuidelinesServiceDefinition.VentilationDetection.TryReadAsync(this);
                // The ventilation value is assigned directly from TryReadAsync, without a null
                // check.
                VentilationDetection = detections;
            }
        }

        #endregion

        #region Pairing

        public bool IsPaired
        {
            // The first read falls back to the native bond state. After that, the stored value is
            // used.
            get => GetValue(NativeIsPaired);
            internal set
            {
                if (SetValue(value))
                {
                    this.Info($"IsPaired : {value}", "Pairing");
                }
            }
        }

        /// <summary>
        /// Returns true when already bonded unless forcePairing is set. The result is CreateBond's
        /// return value, which reports whether bonding started, not that it finished. Native errors
        /// are wrapped in BluetoothPairingFailedException.
        /// </summary>
        public async Task<bool> PairAsync(bool forcePairing = false)
        {
            if (NativeIsPaired && !forcePairing)
            {
                return true;
            }

            try
            {
                return await NativeSetupPairAsync();
            }
            catch (Exception exception)
            {
                this.Error($"Failed to setup bluetooth-pairing: {exception}", "Pairing");
                throw new BluetoothPairingFailedException(Id, exception);
            }
        }

        /// <summary>
        /// Returns true when not bonded unless forceUnpairing is set. Native errors are wrapped in
        /// BluetoothUnpairingFailedException.
        /// </summary>
        public async Task<bool> UnpairAsync(bool forceUnpairing = false)
        {
            if (!NativeIsPaired && !forceUnpairing)
            {
                return true;
            }

            try
            {
                return await NativeUnpairAsync();
            }
            catch (Exception exception)
            {
                this.Error($"Failed to unpair: {exception}", "Pairing");
                throw new BluetoothUnpairingFailedException(Id, exception);
            }
        }

        #endregion

        #region Services and Characteristics

        /// <summary>
        /// Filled by OnServicesDiscovered and emptied by ClearServicesAsync. An empty list is what
        /// makes ExploreServicesAsync start discovery.
        /// </summary>
        protected readonly List<Service> Services = new List<Service>();

        /// <summary>
        /// Resolves the service first, then the characteristic. Either one missing gives (null,
        /// null), and a missing characteristic also logs the characteristics the service does have.
        /// </summary>
        internal async Task<(Service,Characteristic)> GetCharacteristicOrDefault(
            CharacteristicAccessService characteristicAccessService)
        {
            var service = await GetServiceOrDefaultAsync(characteristicAccessService.ServiceId);
            if (service == null)
            {
                this.Warn(
                    $"No {characteristicAccessService.ServiceName} ({characteristicAccessService.ServiceId}) found",
                    "ServiceAndCharacteristicsExploration");
                return (null, null);
            }
            var characteristic =
                await service.GetCharacteristicOrDefaultAsync(characteristicAccessService.CharacteristicId);
            if (characteristic == null)
            {
                this.Warn(
                    $"A {characteristicAccessService.ServiceName} service has been found but {characteristicAccessService} wasn't found",
                    "ServiceAndCharacteristicsExploration");
                var allCharacteristics = await service.GetCharacteristicsAsync();
                this.Info(
                    $"Characteristics found : {string.Join("; ", allCharacteristics.Select(c => c.ToString()))}",
                    "ServiceAndCharacteristicsExploration");
                return (null, null);
            }
            return (service, characteristic);
        }
        public virtual async Task ClearServicesAsync()
        {
            this.Trace("Clearing services", "ServiceAndCharacteristicsExploration");
            // Each service clears its characteristics before the list itself is emptied under the
            // lock.
            foreach (var service in Services)
            {
                await service.ClearCharacteristicsAsync();
            }

            lock (Services)
            {
                Services.Clear();
            }
        }
        /// <summary>
        /// One permit: only one discovery check and run happens at a time.
        /// </summary>
        private readonly SemaphoreSlim _exploreServiceSemaphoreSlim = new SemaphoreSlim(1);
        /// <summary>
        /// Discovers services only when the list is empty, so repeated calls are cheap. Clearing
        /// happens before the semaphore. Characteristic exploration runs after the semaphore is
        /// released, when requested.
        /// </summary>
        public async Task ExploreServicesAsync(bool clearBeforeExploring = false, bool exploreCharacteristicsToo = false)
        {
            AddIsBusy("Exploring Services");

            if (Services.Any() & clearBeforeExploring)
            {
                await ClearServicesAsync();
            }

            try
            {
                await _exploreServiceSemaphoreSlim.WaitAsync();
                // Checked inside the semaphore, so a caller that waited sees services found by the
                // previous holder and skips discovery.
                if (!Services.Any())
                {
                    this.Info("Exploring services", "ServiceAndCharacteristicsExploration");
                    await NativeExploreServicesAsync();
                    this.Trace($"Explored services, found {Services.Count}", "ServiceAndCharacteristicsExploration");
                }
            }
            finally
            {
                _exploreServiceSemaphoreSlim.Release();
            }

            RemoveIsBusy("Exploring Services");

            if (exploreCharacteristicsToo)
            {
                foreach (var service in Services)
                {
                    // Existing characteristics are kept. Each service only explores what is
                    // missing.
                    await service.ExploreCharacteristicsAsync(clearBeforeExploring: false);
                }
            }
        }
        /// <summary>
        /// Explores first if needed. Any exploration error is logged and gives false.
        /// </summary>
        public async Task<bool> HasServiceAsync(Guid id)
        {
            try
            {
                await ExploreServicesAsync();
                return Services.Any(service => service.Id == id);
            }
            catch (Exception exception)
            {
                this.Error(exception, "ServiceAndCharacteristicsExploration");
                return false;
            }
        }

        /// <summary>
        /// SingleOrDefault throws on more than one match. That exception is caught, so duplicate
        /// services yield null here.
        /// </summary>
        public async Task<Service> GetServiceOrDefaultAsync(Func<Service, bool> filter)
        {
            try
            {
                await ExploreServicesAsync();
                return Services.SingleOrDefault(filter);
            }
            catch (Exception exception)
            {
                this.Error(exception, "ServiceAndCharacteristicsExploration");
                return null;
            }
        }
        /// <summary>
        /// Services sharing one id make this overload return null. GetServicesAsync(Guid) is the
        /// way to get all of them.
        /// </summary>
        public Task<Service> GetServiceOrDefaultAsync(Guid id)
        {
            return GetServiceOrDefaultAsync(service => service.Id == id);
        }

        public async Task<IEnumerable<Service>> GetServicesAsync(Func<Service, bool> filter = null)
        {
            try
            {
                await ExploreServicesAsync();
                // With a filter, the result is a lazy view over the live list. Without one, it is
                // a snapshot copy.
                return filter != null ? Services.Where(filter) : Services.ToList();
            }
            catch (Exception exception)
            {
                this.Warn("", "ServiceAndCharacteristicsExploration", exception);
                return Enumerable.Empty<Service>();
            }
        }

        public Task<IEnumerable<Service>> GetServicesAsync(Guid id)
        {
            return GetServicesAsync(service => service.Id == id);
        }

        #endregion

        #region Signal Strength

        /// <summary>
        /// Every assignment queues the value, even when it is unchanged. The percent is recomputed
        /// from the average of the last 10 readings. Example: -60 and -70 average to -65 before
        /// conversion.
        /// </summary>
        public int SignalStrengthDbm
        {
            get => GetValue(0);
            private set
            {
                SetValue(value);
                _rssiHistory.Enqueue(value, maxLength: 10);
                SignalStrengthPercent = RssiHelper.RssiToSignalStrengthConverter(_rssiHistory.Average());
                // Raised explicitly even when the percent setter found no change.
                RaisePropertyChanged(nameof(SignalStrengthPercent));
            }
        }

        /// <summary>
        /// Example with thresholds of 0.7 and 0.4: 0.8 gives Perfect, 0.5 gives Good and 0.3 gives
        /// Bad.
        /// </summary>
        public double SignalStrengthPercent
        {
            get => GetValue(0.0);
            private set
            {
                if (SetValue(value))
                {
                    this.Trace($"SignalStrengthPercent : {value:P}", "SignalStrength");
                    if (value >= Configuration.Instance.SignalStrengthPerfectGoodThreshold)
                        SignalStrengthEnum = SignalStrength.Perfect;
                    else if (value >= Configuration.Instance.SignalStrengthGoodBadThreshold)
                        SignalStrengthEnum = SignalStrength.Good;
                    else
                        SignalStrengthEnum = SignalStrength.Bad;
                }
            }
        }

        public SignalStrength SignalStrengthEnum
        {
            // Reports Perfect until a signal reading has been processed.
            get => GetValue(defaultValue: SignalStrength.Perfect);
            private set => SetValue(value);
        }

        /// <summary>
        /// Holds the recent RSSI samples averaged by SignalStrengthDbm, capped by the maxLength
        /// passed to Enqueue.
        /// </summary>
        private readonly ConcurrentQueue<int> _rssiHistory = new ConcurrentQueue<int>();

        #endregion

        #region Native

        /// <summary>
        /// Set by the public constructor from the scan result.
        /// </summary>
        public BluetoothDevice BluetoothDevice { get; private set; }
        /// <summary>
        /// Opened by NativeConnectAsync and set to null when the link closes or a connection
        /// attempt fails.
        /// </summary>
        public BluetoothGatt BluetoothGatt { get; private set; }
        /// <summary>
        /// The raw GATT profile state from Android, separate from the ConnectionState exposed to
        /// the rest of the library.
        /// </summary>
        public ProfileState ProfileState
        {
            get => GetValue(defaultValue: ProfileState.Disconnected);
            set
            {
                var oldValue = ProfileState;
                if (SetValue(value))
                {
                    this.Info($"ProfileState {oldValue} => {value}", "Connection");
                }
            }
        }

        #region Bluetooth Pairing

        /// <summary>
        /// Paired means the native bond state is Bonded.
        /// </summary>
        protected bool NativeIsPaired => BluetoothDevice.BondState == Bond.Bonded;
        protected async Task<bool> NativeSetupPairAsync()
        {
            var result = BluetoothDevice.CreateBond();
            return await Task.FromResult(result);
        }

        protected async Task<bool> NativeUnpairAsync()
        {
            // removeBond is looked up by reflection and invoked on the native device. A null or
            // non-Boolean result counts as false.
            Method removeBondMethod = BluetoothDevice.Class.GetMethod("removeBond", null);
            var response = removeBondMethod.Invoke(BluetoothDevice, null) as Java.Lang.Boolean;
            return await Task.FromResult(response?.BooleanValue() == true);
        }

        #endregion

        /// <summary>
        /// One per Device. While a connection attempt is pending, another call on the same device
        /// awaits that same task, with its own 60 s limit, instead of starting its own ConnectGatt.
        /// </summary>
        TaskCompletionSource<bool> NativeConnectionTcs { get; set; }
        /// <summary>
        /// Joins a pending attempt or starts one. It opens a GATT with the shared callback and
        /// waits up to 60 s for OnConnectionStateChange. On failure it closes the GATT and
        /// rethrows.
        /// </summary>
        protected async Task<bool> NativeConnectAsync()
        {
            if (NativeConnectionTcs != null && !NativeConnectionTcs.Task.IsDone())
            {
                return await NativeConnectionTcs.Task.WithTimeoutInMs(milliseconds: 60 * 1000);
            }

            // Asks the Bluetooth manager whether a GATT connection to this device is already open.
            ProfileState = NativeInstances.BluetoothManager
                .GetConnectionState(BluetoothDevice, ProfileType.Gatt);
            NativeConnectionTcs = new TaskCompletionSource<bool>();
            
            if (ProfileState == ProfileState.Connected)
            {
                this.Warn("Oh oh, BluetoothGatt hasn't been closed properly, fixing now",
                    "NoFlag");
                // A connection still open at profile level is closed through a temporary GATT with
                // a dummy callback before the real one is opened.
                var gatt = BluetoothDevice.ConnectGatt(Application.Context,
                    Scanner.Instance.UseAutoConnect, new DummyBluetoothGattCallback(),
                    BluetoothTransports.Le);
                gatt?.Disconnect();
                gatt?.Close();
            }

            // Check signal strength before trying to connect as Android doesn't send back RSSI
            // for disconnected devices
            await WaitForNewAdvertisementInfoAsync(Configuration.Instance.PreConnectionPingTimeout);

            // Android connection behavior has changed in Android 12.
            //  See for details: https://punchthrough.com/android-12/#new-ble-connection-behavior
            // Transport == BluetoothTransports.Le is additive to Android 12+
            BluetoothGatt = BluetoothDevice.ConnectGatt(Application.Context,
                Scanner.Instance.UseAutoConnect, NativeInstances.BluetoothGattCallback, BluetoothTransports.Le);

            // It's got to finish at some point. Worst case => timeout task wins
            try
            {
                // OnConnectionStateChange completes this source with true, or with an exception
                // for a non-success status.
                return await NativeConnectionTcs.Task.WithTimeoutInMs(milliseconds: 60 * 1000);
            }
            catch (Exception)
            {
                // The half-open GATT is disconnected, closed and dropped before the exception
                // propagates to ConnectAsync.
                BluetoothGatt?.Disconnect();
                BluetoothGatt?.Close();
                BluetoothGatt = null;
                throw;
            }
        }

        /// <summary>
        /// One per Device, like NativeConnectionTcs. A second call on the same device joins the
        /// pending disconnection rather than calling Disconnect again.
        /// </summary>
        TaskCompletionSource<bool> NativeDisconnectionTcs { get; set; }

        /// <summary>
        /// Starts a disconnection only when none is pending. It clears services and calls
        /// Disconnect, then waits up to 30 s for the callback.
        /// </summary>
        protected async Task<bool> NativeDisconnectAsync()
        {
            if (NativeDisconnectionTcs == null || NativeDisconnectionTcs.Task.IsDone())
            {
                NativeDisconnectionTcs = new TaskCompletionSource<bool>();

                // Clear services
                await ClearServicesAsync();

                BluetoothGatt?.Disconnect();
            }

            return await NativeDisconnectionTcs.Task.WithTimeoutInMs(milliseconds: 30 * 1000);
        }

        /// <summary>
        /// Pending discovery request, completed by OnServicesDiscovered.
        /// </summary>
        private Zalrevel.Helpers.TaskCompletionSource ServicesExplorationTcs { get; set; }
        /// <summary>
        /// DiscoverServices is called only when no discovery is pending. Each caller waits on the
        /// shared source with its own 60 s limit.
        /// </summary>
        protected Task NativeExploreServicesAsync()
        {
            if (ServicesExplorationTcs == null || ServicesExplorationTcs.Task.IsDone())
            {
                ServicesExplorationTcs = new Zalrevel.Helpers.TaskCompletionSource();
                BluetoothGatt.DiscoverServices();
            }

            return ServicesExplorationTcs.Task.WithTimeoutInMs(milliseconds: 60 * 1000);
        }

        /// <summary>
        /// Reconciles Services with the native list. Existing wrappers that match a native service
        /// by UUID and instance id are reused, and new ones are created for the rest. The pending
        /// discovery completes afterwards.
        /// </summary>
        internal void OnServicesDiscovered()
        {
            var nativeServices = BluetoothGatt.Services;

            Services.UpdateFrom(
                nativeServices,
                AreRepresentingTheSameObject,
                native =>
                {
                    var service = new Service(this, native);
                    service.Trace("Discovered", "ServiceAndCharacteristicsExploration");
                    return service;
                });

            // Android GATT services are matched by UUID plus instance id, so several services with
            // the same UUID stay distinct.
            bool AreRepresentingTheSameObject(BluetoothGattService native, Service shared)
            {
                // BluetoothGattService has no Id on Android
                return native != null &&
                       shared.BluetoothGattService.Uuid == native.Uuid &&
                       shared.BluetoothGattService.InstanceId == native.InstanceId;
            }

            // Completes any waiting ExploreServicesAsync call. Services is already filled at this
            // point.
            ServicesExplorationTcs?.TrySetCompleted();
        }

        /// <summary>
        /// Any non-success status fails both pending native operations. On success the GATT cache
        /// is refreshed, and the pending connection or disconnection completes according to the new
        /// state. A Disconnected state always closes the GATT and runs OnDisconnected with the
        /// translated status.
        /// </summary>
        internal void OnConnectionStateChange(ProfileState newState, GattStatus gattStatus)
        {
            ProfileState = newState;

            if (gattStatus != GattStatus.Success)
            {
                NativeConnectionTcs?.TrySetException(
                    new Exception($"{gattStatus} ({(int) gattStatus})"));
                NativeDisconnectionTcs?.TrySetException(
                    new Exception($"{gattStatus} ({(int) gattStatus})"));
            }
            else
            {
                // https://stackoverflow.com/questions/22596951/how-to-programmatically-force-bluetooth-low-energy-service-discovery-on-android
                // For some reason we have to refresh the services each time. Indeed, we might have a cache.
                var success = GattRefresh();
                if (!success)
                {
                    // A failed refresh throws here, before the pending connection is completed.
                    throw new Exception("Failed to refresh BluetoothGatt");
                }

                if (ProfileState == ProfileState.Connected)
                {
                    NativeConnectionTcs?.TrySetResult(true);
                }

                if (ProfileState == ProfileState.Disconnected)
                {
                    NativeDisconnectionTcs?.TrySetResult(true);
                }
            }

            if (ProfileState == ProfileState.Disconnected)
            {
                // Closing and dropping the GATT means the next NativeConnectAsync opens a fresh
                // one.
                BluetoothGatt?.Close();
                BluetoothGatt = null;

                // The GATT status is translated into a BluetoothStatus so OnDisconnected can
                // report why the link ended.
                OnDisconnected(((GattCallbackStatusConnection)gattStatus).ToBluetoothStatus());
            }
        }

        /// <summary>
        /// Returns true when no GATT is open. Otherwise it calls the GATT's refresh method by
        /// reflection and returns true only when that call returns true.
        /// </summary>
        public bool GattRefresh()
        {
            if (BluetoothGatt == null)
            {
                return true;
            }

            Method bluetoothGattRefreshMethod = BluetoothGatt.Class.GetMethod("refresh", null);
            var result = bluetoothGattRefreshMethod.Invoke(BluetoothGatt, null) as Java.Lang.Boolean;

            return result?.BooleanValue() == true;
        }

        /// <summary>
        /// Result of TriggerRssiUpdate. It feeds the same rolling average as advertisements.
        /// </summary>
        internal void OnReadRemoteRssi(in int rssi)
        {
            SignalStrengthDbm = rssi;
        }

        // Called when the remote peer has acknowledged the provided value 
        // Unused, only useful if write reliability is required 
        internal void OnReliableWriteCompleted()
        {
            
        }

        /// <summary>
        /// Logs the PHYs reported by the callback. No state changes.
        /// </summary>
        internal void OnPhyUpdate(ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy)
        {
            this.Info($"Phy updated, txPhy : {txPhy}, rxPhy : {rxPhy}", "Connection");
        }

        /// <summary>
        /// Logs only, like OnPhyUpdate.
        /// </summary>
        internal void OnPhyRead(ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy)
        {
            this.Info($"Phy read, txPhy : {txPhy}, rxPhy : {rxPhy}", "Connection");
        }

        /// <summary>
        /// The new MTU is logged only. It is not stored.
        /// </summary>
        internal void OnMtuChanged(in int mtu)
        {
            this.Info($"Mtu changed : {mtu}", "Connection");
        }

        private void NativeOnUnexpectedDisconnection()
        {
        }

        /// <summary>
        /// Uses the same UUID plus instance id match as OnServicesDiscovered. A null native service
        /// gives null.
        /// </summary>
        public Service GetServiceOrDefault(BluetoothGattService native)
        {
            return Services.SingleOrDefault(shared =>
                native != null && shared.BluetoothGattService.Uuid == native.Uuid &&
                shared.BluetoothGattService.InstanceId == native.InstanceId);
        }

        #endregion
    }
}
