/*
 * Builds one time-ordered list of the selected recording session's events, which the XAML reads
 * through EventList because the control is its own binding context. Initialize maps each kind of
 * session data (compressions, ventilations, both inactivity kinds, shocks and pauses) to an
 * EventInfoModel with a type name, colour and duration text, merges them and sorts them by start
 * time. It then walks the sorted list to total compression durations and the spans between
 * ventilation blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TeamReporter.App.Shared.Models.Development;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.Development
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class EventCollectionView : ContentView
    {
        public IEnumerable<EventInfoModel> EventList
        {
            get => _eventList;
            set
            {
                // Raises PropertyChanged only when the new value is not equal to the current one.
                if (Equals(_eventList, value))
                    return;

                _eventList = value;

                OnPropertyChanged(nameof(EventList));
            }
        }

        /// <summary>
        /// Starts as an empty list so bindings evaluated during InitializeComponent see a non-null
        /// collection.
        /// </summary>
        private IEnumerable<EventInfoModel> _eventList = new List<EventInfoModel>();

        public EventCollectionView()
        {
            InitializeComponent();
            // Set before Initialize so that the PropertyChanged raised when EventList is assigned
            // reaches the XAML bindings.
            BindingContext = this;
            Initialize();
        }

        private void Initialize()
        {
            // The session data is read once, at construction.
            var sessionData = SessionRecordingManager.Selected.CurrentSessionData;

            var compressionEvents = sessionData.CompressionData.Select(compression => new EventInfoModel
            {
                EventType = ManikinEventType.Compression.ToString(),
                Color = Color.Green,
                Duration = compression.TimeToStop.ToString(),
                StartTime = compression.StartTime
            });

            var ventilationEvents = sessionData.VentilationData.Select(ventilation => new EventInfoModel
            {
                EventType = ManikinEventType.Ventilation.ToString(),
                Color = Color.SkyBlue,
                Duration = ventilation.InflationTime.ToString(),
                StartTime = ventilation.StartTime
            });

            var ventilationInactivityEvents = sessionData.VentilationInactivityData.Select(inactivity => new EventInfoModel
            {
                EventType = ManikinEventType.VentilationnInactivity.ToString(),
                Color = Color.DeepSkyBlue,
                Duration = (inactivity.InactivityDuration * 1000L).ToString(),
                StartTime = inactivity.StartTime
            });

            var compressionInactivityEvents = sessionData.CompressionInactivityData.Select(inactivity => new EventInfoModel
            {
                EventType = ManikinEventType.CompressionInactivity.ToString(),
                Color = Color.LightGray,
                Duration = (inactivity.InactivityDuration * 1000L).ToString(),
                StartTime = inactivity.StartTime
            });

            var shockEvents = sessionData.ShockData.Select(shock => new EventInfoModel
            {
                EventType = ManikinEventType.ShockDelivered.ToString(),
                Color = Color.Violet,
                Duration = $"{shock.PreShock} + {shock.PostShock}",
                StartTime = shock.StartTime
            });

            var pauseEvents = sessionData.SessionPauses.Select(pause => new EventInfoModel
            {
                EventType = ManikinEventType.SessionPause.ToString(),
                Color = Color.WhiteSmoke,
                Duration = pause.Duration.ToString(),
                StartTime = pause.StartTime
            });

            var eventList = new List<EventInfoModel>();

            eventList.AddRange(compressionEvents);
            eventList.AddRange(ventilationEvents);
            eventList.AddRange(compressionInactivityEvents);
            eventList.AddRange(ventilationInactivityEvents);
            eventList.AddRange(shockEvents);
            eventList.AddRange(pauseEvents);

            // OrderBy is stable, so events with equal start times keep the AddRange order above.
            EventList = eventList.OrderBy(e => e.StartTime);

            // compressions in total time
            var totalCompTime = eventList.Where(e => e.EventType == ManikinEventType.Compression.ToString()).Sum(comp => int.Parse(comp.Duration));

            //ventilation in-between time ventilations
            var allVentTime = new List<long>();
            var prevVentIndex = 0;
            var prevEvent = ManikinEventType.Unknown;
            var currentEvent = ManikinEventType.Unknown;
            var currentEventList = EventList.ToList();

            foreach (var currentEventInfo in currentEventList)
            {
                prevEvent = currentEvent;
                // Parsing back works because every EventType was produced by ToString on a
                // ManikinEventType value.
                currentEvent = (ManikinEventType)Enum.Parse(typeof(ManikinEventType), currentEventInfo.EventType);

                // At each switch from compressions to ventilation, the span runs from the event at
                // prevVentIndex to the end of the compression just before this ventilation. For
                // example, if that run starts at 1000 and its last compression starts at 5000 with
                // duration "400", then 5400 - 1000 = 4400 is recorded. Before any ventilation,
                // prevVentIndex is 0, so the first span is measured from the first event in the
                // list.
                if (currentEvent == ManikinEventType.Ventilation && prevEvent == ManikinEventType.Compression)
                {
                    // The element just before this ventilation is the compression that set
                    // prevEvent.
                    var tempCompIndex = currentEventList.IndexOf(currentEventInfo) - 1;

                    if (currentEventList.Count > tempCompIndex)
                    {
                        var compEvent = currentEventList[tempCompIndex];
                        //Compression endTime in ms
                        var compEndTime = compEvent.StartTime + int.Parse(compEvent.Duration);
                        //Ventilation in-between ventilations time
                        var ventTime = (compEndTime - currentEventList[prevVentIndex].StartTime);
                        allVentTime.Add(ventTime);
                    }
                }

                if (prevEvent == ManikinEventType.Ventilation && currentEvent == ManikinEventType.Compression)
                {
                    // Marks the first compression after a ventilation block as the start of the
                    // next span.
                    prevVentIndex = currentEventList.IndexOf(currentEventInfo);
                }
            }

            var totalVentTime = allVentTime.Sum();
        }
    }
}
