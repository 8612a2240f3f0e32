/*
 * Builds one synthetic CPR session from small event classes that implement the label creator's
 * interfaces. It runs that session through DataIngestion and SessionCalculations and checks the
 * derived events, cycles, transitions, pauses, peri-shock figures, tips and performance levels
 * against hand-computed numbers. The constructor writes guideline limits into a shared
 * configuration singleton before each test. The default event values sit inside those limits, so
 * only the overridden ones count as poor. Times are in milliseconds, except inactivity durations,
 * which the expected pauses treat as seconds.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.Tests.SummaryVideo
{
    public class SummaryCalculationsTests
    {
        // The app sets the shared limits from the manikin's guidelines; these tests judge events by the defaults.
        public SummaryCalculationsTests()
        {
            // xUnit builds a new instance for each test, so these limits are written again before
            // every test. With them, the default depth 55, rate 110 and volume 550 fall inside
            // their ranges, while depth 40 falls below its range and volume 700 falls above it.
            var configuration = Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions.Singleton<SummaryVideoConfiguration>.Default;
            (configuration.CompressionDepthLowerLimit, configuration.CompressionDepthUpperLimit) = (50, 60);
            (configuration.CompressionRateLowerLimit, configuration.CompressionRateUpperLimit) = (100, 120);
            (configuration.VentilationVolumeLowerLimit, configuration.VentilationVolumeUpperLimit) = (500, 600);
        }

        /// <summary>
        /// TimeToStop 400 puts each compression's end 400 ms after its start, and the expected
        /// pause starts rely on it: the compression at 1500 ends at 1900, the one at 8500 at 8900.
        /// </summary>
        private class Compression : ICompressionEvent
        {
            public long StartTime { get; set; }
            public long TimeToPeak { get; set; }
            public long TimeToStop { get; set; } = 400;
            public double MaxCompressionDepth { get; set; } = 55;
            public int CompressionRate { get; set; } = 110;
            public bool IncompleteRelease { get; set; }
            public int HandPosition { get; set; }
            public double ReleaseDepth { get; set; }
        }

        /// <summary>
        /// InflationTime 1000 makes each ventilation end one second after it starts; the one at
        /// 5000 ends at 6000, where the VentilationCompression pause up to the compression at 7000
        /// begins.
        /// </summary>
        private class Ventilation : IVentilationEvent
        {
            public long StartTime { get; set; }
            public long InflationTime { get; set; } = 1000;
            public double PeakVolume { get; set; } = 550;
            public int VentilationRate { get; set; }
        }

        /// <summary>
        /// The duration is in seconds: an inactivity of 5 turns up below as a 5000 ms pause.
        /// </summary>
        private class Inactivity : ICompressionInactivity
        {
            public long InactivityDuration { get; set; }
            public long StartTime { get; set; }
        }

        private class ShockDelivered : IShockDeliveredEvent
        {
            public long StartTime { get; set; }
        }

        /// <summary>
        /// Every member defaults to zero, so each test sets only the total and the reductions its
        /// case needs.
        /// </summary>
        private class Score : IScore, IScoreForMessageLevel
        {
            public long TimeStamp { get; set; }
            public int TotalScore { get; set; }
            public int PercentageHandsOnTime { get; set; }
            public int CompressionScore { get; set; }
            public int FlowFractionScoreReduction { get; set; }
            public int CompressionReleaseScoreReduction { get; set; }
            public int CompressionDepthScoreReduction { get; set; }
            public int CompressionDeepDepthScoreReduction { get; set; }
            public int CompressionDepthStrokeReleaseScoreReduction { get; set; }
            public int CompressionRateLowScoreReduction { get; set; }
            public int CompressionRateHighScoreReduction { get; set; }
            public int CompressionHandPositionScoreReduction { get; set; }
            public int CompressionCyclesScoreReduction { get; set; }
            public int VentilationScore { get; set; }
            public int VentilationShallowScoreReduction { get; set; }
            public int VentilationExcessiveScoreReduction { get; set; }
            public int VentilationRateLowScoreReduction { get; set; }
            public int VentilationRateHighScoreReduction { get; set; }
            public int VentilationCyclesScoreReduction { get; set; }
            public int VentilationTooFewPreVentsScoreReduction { get; set; }
            public int VentilationTooManyPreVentsScoreReduction { get; set; }
            public int SlowInflationTimeScoreReduction { get; set; }
            public int FastInflationTimeScoreReduction { get; set; }
            public int VentsPerMinuteSlowScoreReduction { get; set; }
            public int VentsPerMinuteFastScoreReduction { get; set; }
        }

        // Four compressions, a 6 s inactivity holding two ventilations, four compressions, a 10 s
        // inactivity holding a shock, four shallow compressions, a second shock, two compressions.
        private static readonly List<Compression> Compressions = new[] {0L, 500, 1000, 1500, 7000, 7500, 8000, 8500}
            .Select(t => new Compression {StartTime = t})
            .Concat(new[] {15000L, 15500, 16000, 16500}.Select(t => new Compression {StartTime = t, MaxCompressionDepth = 40}))
            .Concat(new[] {22000L, 22500}.Select(t => new Compression {StartTime = t}))
            .ToList();

        /// <summary>
        /// The ventilation at 3000 has volume 550, within limits; the one at 5000 has 700, above
        /// the upper limit.
        /// </summary>
        private static readonly List<Ventilation> Ventilations = new List<Ventilation> {new Ventilation {StartTime = 3000}, new Ventilation {StartTime = 5000, PeakVolume = 700}};
        /// <summary>
        /// Each inactivity starts 50 ms after a compression group ends, at 1900 and at 8900.
        /// </summary>
        private static readonly List<Inactivity> Inactivities = new List<Inactivity> {new Inactivity {StartTime = 1950, InactivityDuration = 6}, new Inactivity {StartTime = 8950, InactivityDuration = 10}};
        /// <summary>
        /// Each shock lies between two compression groups, which makes each one a
        /// CompressionShockCompression pause.
        /// </summary>
        private static readonly List<ShockDelivered> Shocks = new List<ShockDelivered> {new ShockDelivered {StartTime = 12000}, new ShockDelivered {StartTime = 18900}};

        /// <summary>
        /// Merges the four lists into one event list; the first test expects it sorted by start
        /// time with nothing dropped.
        /// </summary>
        private static List<IEvent> SessionEvents() => DataIngestion.Default.GetListOfEventsFromCprEvents(Compressions, Ventilations, Inactivities, Shocks).ToList();

        [Fact]
        public void Events_cycles_and_transitions_come_from_the_session_events()
        {
            var events = SessionEvents();

            // 14 compressions, 2 ventilations, 2 inactivities and 2 shocks give the 20 events.
            Assert.Equal(20, events.Count);
            Assert.Equal(events.OrderBy(e => e.EventStartTime).Select(e => e.EventStartTime), events.Select(e => e.EventStartTime));
            var cycles = DataIngestion.Default.GetCycles(events).ToList();
            // Runs of same-type events form one cycle each: the opening four compressions, the two
            // ventilations, and each inactivity and each shock on its own, nine in all.
            Assert.Equal(new[] {EventType.Compression, EventType.Inactivity, EventType.Ventilation, EventType.Compression, EventType.Inactivity, EventType.ShockDelivered, EventType.Compression, EventType.ShockDelivered, EventType.Compression},
                         cycles.Select(c => c.EventType));
            // Index 2 is the ventilation cycle: 550 is within limits and 700 is not, so 1 of 2
            // gives 50.
            Assert.Equal(50.0, cycles[2].PercentageOfGoodEvents);

            // With inactivity cycles left out, each transition runs from the end of one group to
            // the start of the next: 1900 + 1100 reaches the ventilation at 3000, and
            // CompressionVentilationCompression spans 1900 to 7000, that is 5100.
            var transitions = DataIngestion.Default.FindTransitionsFromCycles(cycles.Where(c => c.EventType != EventType.Inactivity).ToList());
            Assert.Equal(new[]
                         {
                             (TransitionType.CompressionVentilation, 1900L, 1100L), (TransitionType.CompressionVentilationCompression, 1900L, 5100L), (TransitionType.VentilationCompression, 6000L, 1000L),
                             (TransitionType.CompressionShockCompression, 8900L, 6100L), (TransitionType.CompressionShockCompression, 16900L, 5100L)
                         },
                         transitions.Select(t => (t.TransitionType, t.StartTransitionTimeStamp, t.TransitionDuration)));
        }

        [Fact]
        public void Pauses_ventilation_average_and_shock_pauses_are_computed()
        {
            var events = SessionEvents();

            var pauses = SessionCalculations.Default.GetAllPauses(events);
            // Compared with the transitions above, the CompressionVentilationCompression entry is
            // absent while its two parts remain.
            Assert.Equal(new[]
                         {
                             (TransitionType.CompressionVentilation, 1900L, 1100L), (TransitionType.VentilationCompression, 6000L, 1000L), (TransitionType.CompressionShockCompression, 8900L, 6100L),
                             (TransitionType.CompressionShockCompression, 16900L, 5100L)
                         },
                         pauses.Select(t => (t.TransitionType, t.StartTransitionTimeStamp, t.TransitionDuration)));
            // (1100 + 1000) / 2 = 1050, the mean of the two pauses on either side of the
            // ventilations.
            Assert.Equal(1050.0, SessionCalculations.Default.GetAverageVentilationPauses(events));

            var shocks = SessionCalculations.Default.GetPeriShockEventInfo(events);
            // For the shock at 12000: pre 12000 − 8900 = 3100, post 15000 − 12000 = 3000, peri
            // 6100. For the shock at 18900: pre 18900 − 16900 = 2000, post 22000 − 18900 = 3100,
            // peri 5100.
            Assert.Equal(new[] {(12000, 3100, 3000, 6100), (18900, 2000, 3100, 5100)}, shocks.Select(s => (s.ShockTime, s.PreShockPause, s.PostShockPause, s.PeriShockPause)));
            var totals = SessionCalculations.Default.GetAveragedPeriShockInformation(events);
            // Over both shocks: pre (3100 + 2000) / 2 = 2550 and sum 5100; post (3000 + 3100) / 2
            // = 3050 and sum 6100; peri (6100 + 5100) / 2 = 5600 and sum 11200.
            Assert.Equal((2550, 3050, 5600, 5100, 6100, 11200),
                         (totals.AveragedPreShockPause, totals.AveragedPostShockPause, totals.AveragedPeriShockPause, totals.SumTimeOfPreShockPause, totals.SumTimeOfPostShockPause, totals.SumTimeOfPeriShockPause));

            // A session that ends on a shock within its last inactivity keeps that pause as a shock pause.
            var endingOnAShock = DataIngestion.Default.GetListOfEventsFromCprEvents(Compressions, Ventilations, Inactivities.Append(new Inactivity {StartTime = 23000, InactivityDuration = 5}),
                                                                                    Shocks.Append(new ShockDelivered {StartTime = 24000})).ToList();
            // The last compression ends at 22900, yet the expected pause starts at the added
            // inactivity's 23000 and lasts its 5 s as 5000 ms, rather than being measured from the
            // compression's end.
            Assert.Contains((TransitionType.CompressionShockCompression, 23000L, 5000L),
                            SessionCalculations.Default.GetShockTransitions(endingOnAShock, true).Select(t => (t.TransitionType, t.StartTransitionTimeStamp, t.TransitionDuration)));
        }

        [Fact]
        public void Tip_for_improvement_points_at_the_window_that_shows_it_best()
        {
            // The depth reduction of 20 outweighs the rate-low reduction of 5, and the expected
            // hint is the depth one, carrying 20 as its value.
            var score = new Score {TotalScore = 70, CompressionDepthScoreReduction = 20, CompressionRateLowScoreReduction = 5};

            // Given the event lists, it places the hint in time. The expected 8950 is the midpoint
            // of the window named below, (1000 + 16900) / 2. That window runs from the third
            // compression to the twelfth, which ends at 16500 + 400.
            var tip = SessionCalculations.Default.TipForImprovement(score, Compressions, Ventilations, Inactivities);

            // The first window of ten compressions holding all four shallow ones runs from 1000 to 16900.
            Assert.Equal((HintType.CompressDeeper, 20.0, 8950L), (tip.HintType, tip.HintValue, tip.TimeStamp));
        }

        [Fact]
        public void Performance_level_of_a_score_follows_the_thresholds()
        {
            // A total of 80 is expected to rate as Expert.
            Assert.Equal(PerformanceLevel.Expert, SessionCalculations.Default.GetTotalScorePerformanceLevel(new Score {TotalScore = 80}).PerformanceLevel);
        }

        [Fact]
        public void Session_performance_level_is_the_better_of_total_score_and_hands_on_time()
        {
            // The expected Perfect follows the total of 95, the higher of the two inputs.
            Assert.Equal(PerformanceLevel.Perfect, SessionCalculations.Default.GetSessionPerformanceLevel(new Score {TotalScore = 95, PercentageHandsOnTime = 65}));
        }

        [Fact]
        public void Tip_for_improvement_without_event_lists_has_no_time()
        {
            var tip = SessionCalculations.Default.TipForImprovement(new Score {TotalScore = 70, CompressionDepthScoreReduction = 20});

            // With no event lists there is nothing to place the hint in, so only the hint type is
            // found and the time is -1.
            Assert.Equal((HintType.CompressDeeper, -1L), (tip.HintType, tip.TimeStamp));
        }

        [Fact]
        public void All_pauses_with_last_pause_of_no_events_is_empty()
        {
            // An empty event list gives an empty result, with the flag set as in the shock-ending
            // case.
            Assert.Empty(SessionCalculations.Default.GetAllPauses(new List<IEvent>(), true));
        }
    }
}
