using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Models.ConnectionModule;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.DataBase.Models;
using Xamarin.Essentials;
using Zalrevel.Ble;
using Zalrevel.Ble.Firmware;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Session;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// The one manikin the app works with: finds and connects it through the BLE library, keeps
    /// its information, battery and connection state, and runs the recording session on it. The
    /// manikin's notifications go to SessionInfo, whose handlers record the session.
    /// </summary>
    public class ManikinManager : INotifyPropertyChanged
    {
        /// <summary>
        /// How long the scan runs before the closest manikin is taken.
        /// </summary>
        private static readonly TimeSpan ScanDuration = TimeSpan.FromSeconds(5);

        /// <summary>
        /// How long a stop waits for the manikin to report the episode duration before reading it.
        /// </summary>
        private static readonly TimeSpan EpisodeDurationTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// After this many failed attempts in a row the error is reported as unresolved.
        /// </summary>
        private const int MaxUnsuccessfulReconnections = 3;

        private Device _device;
        private ManikinConnectionState _connectionState;
        private ManikinBatteryState _batteryState = ManikinBatteryState.Full;
        private bool _manikinHasLostConnectionDuringSession;
        private Device _subscribedDevice;
        private bool _isDisconnectingByUser;

        private ManikinManager()
        {
        }

        public static ManikinManager Current { get; } = new ManikinManager();

        public Device Device
        {
            get => _device;
            private set
            {
                if (Equals(_device, value)) return;
                if (_device != null)
                {
                    _device.Disconnected -= OnDeviceDisconnected;
                }
                _device = value;
                if (_device != null)
                {
                    _device.Disconnected += OnDeviceDisconnected;
                }
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        public ManikinConnectionState ConnectionState
        {
            get => _connectionState;
            set
            {
                if (_connectionState == value) return;
                _connectionState = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        /// <summary>
        /// True while the manikin is connected and ready for a session; an outdated manikin that
        /// waits for its update does not count.
        /// </summary>
        public bool IsConnected => ConnectionState == ManikinConnectionState.Connected && Device?.IsConnected == true;

        public bool HasAEDSkin => !string.IsNullOrEmpty(FirmwareInfo.AEDSkinAppVersion);

        public ManikinBatteryState BatteryState
        {
            get => _batteryState;
            set
            {
                if (_batteryState == value) return;
                _batteryState = value;
                OnPropertyChanged();
            }
        }

        public bool ManikinHasLostConnectionDuringSession
        {
            get => _manikinHasLostConnectionDuringSession;
            private set
            {
                if (_manikinHasLostConnectionDuringSession == value) return;
                _manikinHasLostConnectionDuringSession = value;
                OnPropertyChanged();
            }
        }

        public ManikinSessionInfo SessionInfo { get; } = new ManikinSessionInfo();

        public ManikinDeviceInfo DeviceInfo { get; } = new ManikinDeviceInfo();

        public ManikinFirmwareInfo FirmwareInfo { get; } = new ManikinFirmwareInfo();

        /// <summary>
        /// An id of the manikin made by this app for analytics, kept per device so one manikin
        /// always has the same id.
        /// </summary>
        public string GeneratedDeviceId { get; private set; }

        public int UnsuccessfulReconnectionCount { get; set; }

        /// <summary>
        /// Milliseconds the last connection took, from the start of the scan.
        /// </summary>
        public long SpentTimeForTheLastConnectionProccess { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Connection

        /// <summary>
        /// Scans for the manikin and connects the closest one, or the last one for a reconnection.
        /// The result is in ConnectionState: Connected, ConnectedButOutdated when a firmware update
        /// is due, ManikinNotFound, or ConnectionError, which becomes UnresolvedConnectionError
        /// after repeated failures. Scanning goes on until StopScanningForDevices.
        /// </summary>
        public async Task Connect(bool isReconnection)
        {
            if (IsConnected)
            {
                return;
            }

            ConnectionState = ManikinConnectionState.Connecting;
            var watch = Stopwatch.StartNew();

            try
            {
                await Scanner.Instance.StartScanningAsync();
                await Task.Delay(ScanDuration);

                var device = isReconnection && Device != null
                    ? Scanner.Instance.GetDeviceOrDefault(Device.Id) ?? Device
                    : Scanner.Instance.GetClosestDeviceOrDefault();

                if (device == null)
                {
                    ConnectionState = ManikinConnectionState.ManikinNotFound;
                    return;
                }

                if (!await device.ConnectAsync())
                {
                    throw new Exception($"Connection to {device} failed");
                }

                SpentTimeForTheLastConnectionProccess = watch.ElapsedMilliseconds;
                Device = device;
                GeneratedDeviceId = GetGeneratedDeviceId(device);

                await UpdateManikinInfo();
                AnalyticProvider.TrackManikinConnectedEvent(device.Id, AnalyticProvider.GetManikinInfo());
                SessionRecordingManager.Current.SessionLimitsSettings = await DefineLimits();

                UnsuccessfulReconnectionCount = 0;
                ConnectionState = await CheckForManikinUpdateAbility()
                    ? ManikinConnectionState.ConnectedButOutdated
                    : ManikinConnectionState.Connected;
            }
            catch (Exception)
            {
                UnsuccessfulReconnectionCount++;
                ConnectionState = UnsuccessfulReconnectionCount >= MaxUnsuccessfulReconnections
                    ? ManikinConnectionState.UnresolvedConnectionError
                    : ManikinConnectionState.ConnectionError;
            }
        }

        public Task ConnectToNearstDevice()
        {
            return Connect(false);
        }

        public Task StopScanningForDevices()
        {
            return Scanner.Instance.StopScanningAsync();
        }

        /// <summary>
        /// Drops the connection but keeps the device, so it can be updated or reconnected.
        /// </summary>
        public async Task DisconnectManikin()
        {
            var device = Device;
            if (device != null && !device.IsDisconnected)
            {
                await device.DisconnectAsync();
            }

            ConnectionState = ManikinConnectionState.None;
        }

        /// <summary>
        /// The user lets the manikin go: it is disconnected and forgotten.
        /// </summary>
        public async Task DisconnectDevice()
        {
            _isDisconnectingByUser = true;
            try
            {
                await DisconnectManikin();
            }
            finally
            {
                _isDisconnectingByUser = false;
            }

            UnsubscribeSessionNotifications();
            Device = null;
        }

        private void OnDeviceDisconnected(object sender, EventArgs e)
        {
            var state = SessionRecordingManager.Current.SessionState;
            if (state == SessionState.Started || state == SessionState.Paused)
            {
                ManikinHasLostConnectionDuringSession = true;
            }

            _subscribedDevice = null;
            ConnectionState = ManikinConnectionState.None;
            AnalyticProvider.TrackManikinDisconnectedEvent((sender as Device)?.Id, _isDisconnectingByUser);
        }

        #endregion

        #region Manikin information and settings

        /// <summary>
        /// Serial number, type, firmware versions, AED skin and battery of the connected manikin.
        /// </summary>
        private async Task UpdateManikinInfo()
        {
            DeviceInfo.ManikinType = Device.DeviceType.ToString();
            DeviceInfo.SerialNumber = await Device.ReadSerialNumberAsync();

            await FirmwareInfo.UpdateInfo(Device);

            await ManikinHelper.UpdateBatteryState();
        }

        /// <summary>
        /// True when the manikin runs firmware older than a package the app carries.
        /// </summary>
        public Task<bool> CheckForManikinUpdateAbility()
        {
            var hasUpdate = Device?.GetNextModuleToUpdate() != null;
            FirmwareInfo.HasAvailableUpdates = hasUpdate;
            return Task.FromResult(hasUpdate);
        }

        /// <summary>
        /// Installs the newest package on the next module that needs it, then connects the
        /// manikin again. A failed installation leaves ConnectionError, so the user can retry.
        /// </summary>
        public async Task UpdateFirmware()
        {
            var module = Device?.GetNextModuleToUpdate();
            if (module?.HighestPackageAvailable == null)
            {
                return;
            }

            ConnectionState = ManikinConnectionState.Connecting;
            try
            {
                var installation = FirmwareInstallation.ForSpecificDeviceAndFirmwarePackage(Device, module.HighestPackageAvailable, module.FirmwareModuleType);
                await Device.RunFirmwareInstallationAsync(installation);
            }
            catch (Exception)
            {
                ConnectionState = ManikinConnectionState.ConnectionError;
                return;
            }

            await Connect(true);
        }

        /// <summary>
        /// Writes the user's depth and volume settings for the manikin's guideline to the manikin
        /// and returns them with the rate limits the manikin uses.
        /// </summary>
        public async Task<SessionLimitsSettingsModel> DefineLimits()
        {
            Guideline guideline;
            try
            {
                guideline = ManikinHelper.ConvertManikinTypeToGuideline(Device.DeviceType);
            }
            catch (ArgumentException)
            {
                guideline = Guideline.Adult;
            }

            var depth = ManikinHelper.GetSavedCompressionGuideLine(guideline);
            var volume = ManikinHelper.GetSavedVentilationGuideLine(guideline);

            if (await GuidelinesServiceDefinition.CompressionDepth.CanWriteAsync(Device))
            {
                await GuidelinesServiceDefinition.CompressionDepth.WriteAsync(Device, depth);
            }

            if (await GuidelinesServiceDefinition.VentilationVolume.CanWriteAsync(Device))
            {
                await GuidelinesServiceDefinition.VentilationVolume.WriteAsync(Device, volume);
            }

            var limits = new SessionLimitsSettingsModel
            {
                IsTooDeepCompressionsEnabled = !depth.DisableScorePenaltyOnToDeep
            };
            limits.CompressionLimits.LowerLimit = depth.LowerLimit;
            limits.CompressionLimits.UpperLimit = depth.UpperLimit;
            limits.CompressionLimits.MinimumValueForEventDetection = ManikinSettingsConstants.MinimumValueForDetection;
            limits.VentilationLimits.LowerLimit = volume.MinVentilationVolumeInMl;
            limits.VentilationLimits.UpperLimit = volume.MaxVentilationVolumeInMl;

            var compressionRate = await GuidelinesServiceDefinition.CompressionRate.TryReadAsync(Device);
            if (compressionRate != null)
            {
                limits.CompressionRateLimits.LowerLimit = compressionRate.LowerLimit;
                limits.CompressionRateLimits.UpperLimit = compressionRate.UpperLimit;
            }

            var ventilationRate = await GuidelinesServiceDefinition.VentilationRate.TryReadAsync(Device);
            if (ventilationRate != null)
            {
                limits.VentilationRateLimits.LowerLimit = ventilationRate.LowerLimit;
                limits.VentilationRateLimits.UpperLimit = ventilationRate.UpperLimit;
            }

            return limits;
        }

        public async Task SetAudioVolume(ManikinAudioVolume volume)
        {
            if (!IsConnected)
            {
                return;
            }

            await Device.SetAudioVolumeAsync(volume == ManikinAudioVolume.Full ? 1.0 : 0.0);
        }

        /// <summary>
        /// The summary calculations judge single events against the session's limits.
        /// </summary>
        public void ConfigureSummaryVideo(SessionLimitsSettingsModel limits)
        {
            if (limits == null)
            {
                return;
            }

            var configuration = Singleton<SummaryVideoConfiguration>.Default;
            configuration.CompressionDepthLowerLimit = limits.CompressionLimits.LowerLimit;
            configuration.CompressionDepthUpperLimit = limits.CompressionLimits.UpperLimit;
            configuration.CompressionRateLowerLimit = limits.CompressionRateLimits.LowerLimit;
            configuration.CompressionRateUpperLimit = limits.CompressionRateLimits.UpperLimit;
            configuration.VentilationVolumeLowerLimit = limits.VentilationLimits.LowerLimit;
            configuration.VentilationVolumeUpperLimit = limits.VentilationLimits.UpperLimit;
        }

        #endregion

        #region Session

        /// <summary>
        /// Starts the session on the manikin with the limits set when it connected. The
        /// notifications are subscribed first and the flags of the last session cleared, so the
        /// first event and the new score are caught.
        /// </summary>
        public async Task StartSession()
        {
            SessionInfo.HasUpdatedScore = false;
            SessionInfo.HasUpdatedAdditionalScore = false;
            SessionInfo.HasUpdatedEpisodeDuration = false;
            SessionInfo.ShockDelivered = 0;
            SessionInfo.LastEventType = ManikinEventType.Unknown;
            ManikinHasLostConnectionDuringSession = false;

            await SubscribeSessionNotifications();
            await SessionHelper.StartSessionAsync(Device);

            SessionRecordingManager.Current.SessionState = SessionState.Started;
        }

        /// <summary>
        /// Pauses the manikin's session; the pause is recorded when the session resumes.
        /// </summary>
        public async Task PauseSession()
        {
            if (SessionRecordingManager.Current.SessionState != SessionState.Started)
            {
                return;
            }

            SessionInfo.SessionPauseTime = DateTime.UtcNow;
            SessionRecordingManager.Current.SessionState = SessionState.Paused;

            if (IsConnected)
            {
                await SessionHelper.PauseSessionAsync(Device);
            }
        }

        public async Task ResumeSession()
        {
            if (SessionRecordingManager.Current.SessionState != SessionState.Paused)
            {
                return;
            }

            var sessionData = SessionRecordingManager.Current.CurrentSessionData;
            sessionData.SessionPauses.Add(new SessionPauseEventModel
            {
                StartTime = SessionInfo.GetCurrentTimeFromSessionStartTime(),
                Duration = (long)(DateTime.UtcNow - SessionInfo.SessionPauseTime).TotalMilliseconds
            });

            if (IsConnected)
            {
                await SessionHelper.StartSessionAsync(Device);
            }

            SessionRecordingManager.Current.SessionState = SessionState.Started;
        }

        /// <summary>
        /// Stops the manikin's session and waits for its episode duration. The score arrives by
        /// notification afterwards, so the subscriptions stay.
        /// </summary>
        public async Task StopSession()
        {
            var recording = SessionRecordingManager.Current;
            recording.SessionState = SessionState.None;

            if (Device == null || !Device.IsConnected)
            {
                SetEpisodeDurationFromSessionTime();
                return;
            }

            await SessionHelper.StopSessionAsync(Device);

            var watch = Stopwatch.StartNew();
            while (!SessionInfo.HasUpdatedEpisodeDuration && watch.Elapsed < EpisodeDurationTimeout)
            {
                await Task.Delay(100);
            }

            if (!SessionInfo.HasUpdatedEpisodeDuration)
            {
                var episodeDuration = await SessionServiceDefinition.EpisodeDuration.TryReadAsync(Device);
                if (episodeDuration != null)
                {
                    OnEpisodeDurationChanged(episodeDuration);
                }
                else
                {
                    SetEpisodeDurationFromSessionTime();
                }
            }
        }

        /// <summary>
        /// Throws the session away: the manikin stops and the app's session state goes back to
        /// none.
        /// </summary>
        public async Task ResetSession()
        {
            SessionRecordingManager.Current.SessionState = SessionState.None;

            if (IsConnected)
            {
                await SessionHelper.StopSessionAsync(Device);
            }

            SessionInfo.HasUpdatedScore = false;
            SessionInfo.HasUpdatedAdditionalScore = false;
            SessionInfo.HasUpdatedEpisodeDuration = false;
        }

        private async Task SubscribeSessionNotifications()
        {
            if (Equals(_subscribedDevice, Device))
            {
                return;
            }

            var device = Device;
            await SessionServiceDefinition.SessionControl.TrySubscribeAsync(device, SessionInfo.OnSessionControlChanged);
            await SessionServiceDefinition.EpisodeDuration.TrySubscribeAsync(device, OnEpisodeDurationChanged);
            await SessionServiceDefinition.Scoring.TrySubscribeAsync(device, SessionInfo.OnScoreChanged);
            await SessionServiceDefinition.AdditionalScoring.TrySubscribeAsync(device, SessionInfo.OnAdditionalScoreChanged);

            await CompressionServiceDefinition.CompressionCompleteEvent.TrySubscribeAsync(device, SessionInfo.OnCompressionCompleteEventChanged);
            await CompressionServiceDefinition.CompressionWave.TrySubscribeAsync(device, SessionInfo.OnCompressionWaveChanged);
            await CompressionServiceDefinition.CompressionInactivityTime.TrySubscribeAsync(device, SessionInfo.OnCompressionInactivityTimeChanged);
            await CompressionServiceDefinition.CompressionInactivityStartTime.TrySubscribeAsync(device, SessionInfo.OnCompressionInactivityStartTimeEvent);

            // Manikins with 1 ml resolution report on the newer characteristics.
            if (await VentilationServiceDefinition.VentilationWaveOneMl.HasCharacteristicAsync(device))
            {
                await VentilationServiceDefinition.VentilationWaveOneMl.TrySubscribeAsync(device, SessionInfo.OnVentilationWaveChanged);
                await VentilationServiceDefinition.VentilationCompleteEventOneMl.TrySubscribeAsync(device, SessionInfo.OnVentilationCompleteEventChanged);
            }
            else
            {
                await VentilationServiceDefinition.VentilationWave.TrySubscribeAsync(device, SessionInfo.OnVentilationWaveChanged);
                await VentilationServiceDefinition.VentilationCompleteEvent.TrySubscribeAsync(device, SessionInfo.OnVentilationCompleteEventChanged);
            }

            await FeedbackServiceDefinition.Feedback.TrySubscribeAsync(device, SessionInfo.OnFeedbackChanged);

            if (HasAEDSkin)
            {
                await AedLinkServiceDefinition.AedEvent.TrySubscribeAsync(device, SessionInfo.OnAedEventDelivered);
                await AedLinkServiceDefinition.EcgRhythm.TrySubscribeAsync(device, SessionInfo.OnAedEcgRhythmChanged);
            }

            _subscribedDevice = device;
        }

        /// <summary>
        /// The subscriptions end with the connection; this only forgets which device holds them.
        /// </summary>
        private void UnsubscribeSessionNotifications()
        {
            _subscribedDevice = null;
        }

        private void OnEpisodeDurationChanged(EpisodeDuration newValue)
        {
            if (newValue == null)
            {
                return;
            }

            var sessionData = SessionRecordingManager.Current.CurrentSessionData;
            if (sessionData != null)
            {
                sessionData.EpisodeDuration = AutoMapperHelper.Mapper.Map<EpisodeDurationModel>(newValue);
            }

            SessionInfo.HasUpdatedEpisodeDuration = true;
        }

        /// <summary>
        /// Without the manikin's report, the episode is as long as the app's recorded time.
        /// </summary>
        private void SetEpisodeDurationFromSessionTime()
        {
            var sessionData = SessionRecordingManager.Current.CurrentSessionData;
            if (sessionData == null || sessionData.EpisodeDuration != null)
            {
                return;
            }

            var length = (long)SessionRecordingManager.Current.SavedSessionTime.TotalMilliseconds;
            sessionData.EpisodeDuration = new EpisodeDurationModel
            {
                StartTime = 0,
                StopTime = length,
                LengthOfEpisode = length
            };
        }

        #endregion

        private static string GetGeneratedDeviceId(Device device)
        {
            var key = $"GeneratedDeviceId_{device.Id}";
            var id = Preferences.Get(key, null);
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
                Preferences.Set(key, id);
            }

            return id;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
