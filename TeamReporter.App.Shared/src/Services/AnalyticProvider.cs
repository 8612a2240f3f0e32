/*
 * Sends analytics events about app sessions, manikin connections, training sessions and user
 * interactions to an Azure Event Hub. Configure must run first: it stores the persistent install
 * id, builds the shared CommonProperties and creates the producer client and the device service
 * that every later event uses. Each Track method builds a payload, wraps it through CreateEvent in
 * an Event envelope with ids, a timestamp and the app fields, serializes it to JSON and hands it
 * to SendEvent. SendEvent runs on the thread pool and is not awaited, so tracking calls return
 * before the send finishes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Models.REST;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;
using Azure.Messaging.EventHubs;
using Azure.Messaging.EventHubs.Producer;
using Zalrevel.Events.Models;
using Zalrevel.Events.Models.Base;
using Zalrevel.Events.Models.Common;
using Zalrevel.Events.Models.Enums;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using DeviceType = Zalrevel.Events.Models.Enums.DeviceType;
using ManikinLifetimeMetrics = Zalrevel.Events.Models.Common.ManikinLifetimeMetrics;
using TrainingSession = Zalrevel.Events.Models.Common.TrainingSession;
using UserInteractionTransitionData = Zalrevel.Events.Models.Common.UserInteractionTransitionData;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// Holds the application fields that CreateEvent copies into every event envelope; it is filled
    /// once per Configure call.
    /// </summary>
    public class CommonProperties
    {
        public string ApplicationName { get; set; }
        public string ApplicationNamespace { get; set; }
        public bool ApplicationOnline { get; set; }
        public string ApplicationSessionId { get; set; }
        public string ApplicationVersion { get; set; }
        public string EventDataSchema { get; set; }
    }
    public static class AnalyticProvider
    {
        /// <summary>
        /// Together with EntityPath, this selects the hub that the producer client created in
        /// Configure sends to.
        /// </summary>
        public const string ConnectionString = "Endpoint=sb://analytics-events.example/;SharedAccessKeyName=send;SharedAccessKey=<shared-access-key>";
        public const string EntityPath = "analyticsiot-prod-mobileapps-allevents";

        /// <summary>
        /// Stays null until Configure runs, and SendEvent returns at once while it is null.
        /// </summary>
        private static EventHubProducerClient _producerClient;
        private static CommonProperties _commonProperties;
        private static IDeviceInformationService deviceInformationService;
        #region Configuration
        /// <summary>
        /// Any Track method called before this throws, because CreateEvent reads _commonProperties
        /// and deviceInformationService without a null check.
        /// </summary>
        public static void Configure()
        {
            // The install id is created only when none is stored yet, so it survives restarts,
            // while ApplicationSessionId below changes on every Configure call.
            if (string.IsNullOrEmpty(Preferences.Get(ApplicationPreferences.AppAnalyticSerialNumber, string.Empty)))
            {
                Preferences.Set(ApplicationPreferences.AppAnalyticSerialNumber, Guid.NewGuid().ToString());
            }

            _commonProperties = new CommonProperties
            {
                EventDataSchema = Assembly.GetAssembly(typeof(Application)).GetName().Version.ToString(3),
                ApplicationName = AppInfo.Name,
                ApplicationNamespace = "TeamReporter",
                ApplicationOnline = false,
                ApplicationSessionId = Guid.NewGuid().ToString(),
                ApplicationVersion = AppInfo.Version.ToString()
            };

            _producerClient = new EventHubProducerClient(ConnectionString, EntityPath);
            // This needs App.Container to be built before Configure runs.
            deviceInformationService = App.Container.Resolve<IDeviceInformationService>();
        }
        #endregion

        #region Tracking

        public static void TrackApplicationOpenEvent()
        {
            var culture = CultureInfo.CurrentCulture;
            // Convert.ToInt32 rounds the display size to the nearest integer, with ties going to
            // the even value, so a height of 1080.5 becomes 1080.
            SendEvent(Serialize<ApplicationSessionStart>.ToJson(CreateEvent(new ApplicationSessionStart
            {
                Application = new Application
                {
                    Locale = culture.DisplayName,
                },
                Device = new Device
                {
                    Model = DeviceInfo.Model,
                    Locale = culture.DisplayName,
                    Manufacturer = DeviceInfo.Manufacturer,
                    Os = DeviceInfo.Platform.ToString(),
                    ScreenSize = new ScreenSize
                    {
                        Height = Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Height),
                        Width = Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Width)
                    },
                    Type = DeviceType.TabletApp
                }
            }))).Forget();
        }

        public static void TrackManikinConnectedEvent(string manikinId, Manikin manikinInfo)
        {
            // The context gets no training session id because this event is not tied to a session.
            var evnt = CreateEvent(new ManikinConnected
            {
                Context = GetContext(null),
                Manikin = manikinInfo
            });

            SendEvent(Serialize<ManikinConnected>.ToJson(evnt)).Forget();
        }

        public static void TrackManikinConnectionError(string errorCategory, string errorMessage, string stacktrace)
        {
        }

        /// <summary>
        /// Manikin is left unset here, unlike the connected, lifetime and session events.
        /// </summary>
        public static void TrackManikinDisconnectedEvent(string manikinId, bool isDisconnectedByUser)
        {
            var evnt = CreateEvent(new ManikinDisconnect
            {
                Context = GetContext(),
                IsDisconnectedFromUser = isDisconnectedByUser
            });
            SendEvent(Serialize<ManikinDisconnect>.ToJson(evnt)).Forget();
        }

        public static void TrackManikinLifetimeInfo(ManikinLifetimeMetrics manikinLifetimeMetrics)
        {
            var evnt = CreateEvent(new ManikinLifetime
            {
                Context = GetContext(),
                Manikin = GetManikinInfo(),
                ManikinLifetimeMetrics = manikinLifetimeMetrics
            });

            SendEvent(Serialize<ManikinLifetime>.ToJson(evnt)).Forget();
        }
        /// <summary>
        /// The session values come from SessionRecordingManager.Current at call time, not from the
        /// parameters; manikinId is not used.
        /// </summary>
        public static void TrackStartSession(string manikinId, string sessionId)
        {
            var trainingsession = new TrainingSession
            {
                CprProtocol = CprProtocol.ErcAdult,
                ExpectedDurationS = Convert.ToInt32(SessionRecordingManager.Current.SessionTime.TotalSeconds),
                DurationMs = Convert.ToInt32(SessionRecordingManager.Current.SavedSessionTime.TotalMilliseconds),
                Type = SessionRecordingManager.Current.SessionType == SessionType.Train ? "Training" : "Assessment"
            };

            var evnt = CreateEvent(new TrainingSessionStart
            {
                Context = GetContext(sessionId),
                Manikin = GetManikinInfo(),
                TrainingSession = trainingsession
            });

            SendEvent(Serialize<TrainingSessionStart>.ToJson(evnt)).Forget();
        }

        /// <summary>
        /// The caller supplies the session, score and statistics objects, and they are placed on
        /// the event unchanged.
        /// </summary>
        public static void TrackEndSession(string manikinId, string sessionId, TrainingSession trainingSession, CprScore cprScore, CprTrainingStatistics cprTrainingStatistics)
        {
            var evnt = CreateEvent(new TrainingSessionEnd
            {
                Context = GetContext(sessionId),
                Manikin = GetManikinInfo(),
                TrainingSession = trainingSession,
                CprScore = cprScore,
                CprTrainingStatistics = cprTrainingStatistics
            });

            SendEvent(Serialize<TrainingSessionEnd>.ToJson(evnt)).Forget();
        }

        /// <summary>
        /// Every event gets a fresh Guid and the current time in Unix milliseconds, which comes
        /// from UTC whatever the local offset is.
        /// </summary>
        private static Event<T> CreateEvent<T>(T data) where T : class
        {
            return new Event<T>
            {
                EventUid = Guid.NewGuid().ToString(),
                EventTimestampMs = DateTimeOffset.Now.ToUnixTimeMilliseconds(),

                ApplicationName = _commonProperties.ApplicationName,
                ApplicationNamespace = _commonProperties.ApplicationNamespace,
                ApplicationOnline = _commonProperties.ApplicationOnline,
                ApplicationSessionId = _commonProperties.ApplicationSessionId,
                ApplicationVersion = _commonProperties.ApplicationVersion,

                Data = data,

                ApplicationUid = Preferences.Get(ApplicationPreferences.AppAnalyticSerialNumber, string.Empty),
                DeviceUid = deviceInformationService.GetDeviceId()
            };
        }

        /// <summary>
        /// Only interactionType and value reach the payload; eventType is accepted but not used in
        /// the body.
        /// </summary>
        public static void TrackEvent(string pageName, Zalrevel.Events.Models.Enums.InteractionType interactionType, string elementName = null, EventType eventType = EventType.UserInteraction, string value = null)
        {
            SendEvent(Serialize<UserInteraction>.ToJson(CreateEvent(new UserInteraction
            {
                PageContext = pageName,
                PageElementName = elementName,
                TransitionData = new UserInteractionTransitionData
                {
                    InteractionType = interactionType,
                    Value = value,
                }
            }))).Forget();
        }
        /// <summary>
        /// _producerClient keeps its reference after disposal, so later sends still pass the null
        /// check in SendEvent and then fail inside its try block.
        /// </summary>
        public static async Task CloseClientAsync()
        {
            await _producerClient.DisposeAsync();
        }

        /// <summary>
        /// Organisation id is the first organisation's id, or null when the user info or the list
        /// is missing; the Zalrevel Connect ids and the scenario id are always empty.
        /// </summary>
        static Context GetContext(string trainingSessionId = null)
        {
            var context = new Context 
            {
                SimcaptureUserId = UserManager.Current.UserId,
                SimcaptureOrganisationId = UserManager.Current.UserInfo?.Organizations?.FirstOrDefault()?.OrganizationId,
                ZalrevelConnectOrganisationId = string.Empty,
                ZalrevelConnectUserId = string.Empty,
                ManikinConnectId = ManikinManager.Current.Device?.Id,
                TrainingScenarioId = string.Empty,
                TrainingSessionId = trainingSessionId
            };

            return context;
        }
        /// <summary>
        /// Returns null when no manikin is connected, and events then carry no manikin details.
        /// </summary>
        internal static Manikin GetManikinInfo()
        {
            if (ManikinManager.Current.Device == null)
                return null;

            var manikin = new Manikin()
            {
                Name = ManikinManager.Current.Device.Name,
                Type = ManikinManager.Current.Device.DeviceType.ToString(),
                SerialNumber = ManikinManager.Current.DeviceInfo.SerialNumber,
                Uid = ManikinManager.Current.Device.Id,
                MainApplicationVersion = ManikinManager.Current.FirmwareInfo?.BLEAppVersion,
                ConnectionType = "BLE",
                HostAddress = ManikinManager.Current.Device.AdvertisementInfo?.BluetoothAddress,
                TimeToConnectMs = (int)ManikinManager.Current.SpentTimeForTheLastConnectionProccess,
            };

            return manikin;
        }

        /// <summary>
        /// Try to send event, most posibile scenario is when event hub client connection gets lost because of some network issue or
        /// because user leaves the app for a long time without using analytic producer.
        /// </summary>
        private static Task SendEvent(string eventDataAsJson)
        {
            // Before Configure this gives a completed task, so nothing is queued.
            if (_producerClient == null)
                return Task.CompletedTask;

            // Task.Run moves batch creation and sending off the calling thread; the Track methods
            // pass the task to Forget instead of awaiting it.
            return Task.Run(async () =>
            {               
                try
                {
                    // Each event gets its own batch, and the using block disposes that batch after
                    // the send.
                    using (var eventBatch = await _producerClient.CreateBatchAsync())
                    {
                        // The JSON is sent as UTF-8 bytes. The bool from TryAdd is not checked, so
                        // an event the batch rejects is not sent and no error is raised.
                        eventBatch.TryAdd(new EventData(Encoding.UTF8.GetBytes(eventDataAsJson)));
                        await _producerClient.SendAsync(eventBatch);
                    }
                }
                catch (Exception)
                {
                }
            });
        }
        #endregion
    }
}
