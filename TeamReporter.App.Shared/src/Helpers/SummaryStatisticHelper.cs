using System;
using System.Collections.Generic;
using System.Linq;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.DataBase.Models;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.App.Shared.Helpers
{
    /// <summary>
    /// Builds the tips of the highlight video and the hint of the summary tab from the session's
    /// score and events. Tip times are seconds into the recorded video; a tip that cannot be
    /// placed gets the StartTimeStamp -1, which the tip lists drop.
    /// </summary>
    public static class SummaryStatisticHelper
    {
        /// <summary>
        /// Text cards of the highlight video last this many seconds.
        /// </summary>
        public const int TextTipDuration = 5;

        /// <summary>
        /// A clip of the recording shown around a moment lasts this many seconds, centred on it.
        /// </summary>
        public const int VideoTipDuration = 6;

        /// <summary>
        /// Resource key suffixes of the FirstTipsForImprovement texts; hints without a text of
        /// their own use the nearest one.
        /// </summary>
        private static readonly Dictionary<HintType, string> HintMessageSuffixes = new Dictionary<HintType, string>
        {
            [HintType.Good] = "Good",
            [HintType.IncompleteRelease] = "IncompleteRelease",
            [HintType.CompressDeeper] = "CompressDeeper",
            [HintType.CompressionTooDeep] = "CompressionTooDeep",
            [HintType.FlowFraction] = "FlowFraction",
            [HintType.CompressionCycles] = "FlowFraction",
            [HintType.WrongHandPosition] = "HandPosition",
            [HintType.LowCompressionRate] = "TooLowRate",
            [HintType.CompressionRateHigh] = "TooHighRate",
            [HintType.VentilationVolumeTooMuch] = "VentilationVolumeTooMuch",
            [HintType.VentilationVolumeTooLittle] = "VentilationVolumeTooLittle",
            [HintType.VentilationRateHigh] = "VentilationRateHigh",
            [HintType.VentilationRateLow] = "VentilationRateLow",
        };

        public static PerformanceLevel GetPerformanceLevel(int totalScore, int flowFraction)
        {
            return SessionCalculations.Default.GetSessionPerformanceLevel(new ScoreForMessageLevel
            {
                TotalScore = totalScore,
                PercentageHandsOnTime = flowFraction
            });
        }

        public static TipModel GetStartOfTraining(PerformanceLevel performanceLevel)
        {
            var message = ByLevel(performanceLevel, SummaryResource.PerformanceLevelPerfectMessage, SummaryResource.PerformanceLevelExpertMessage,
                SummaryResource.PerformanceLevelIntermediateMessage, SummaryResource.PerformanceLevelNoviceMessage);

            return CreateTextTip(TipType.Start, TipMessageType.Info, message, 0);
        }

        public static TipModel GetEndMessageOfTraining()
        {
            return CreateTextTip(TipType.End, TipMessageType.Info, SummaryResource.VideoEndMessageTip, 0);
        }

        /// <summary>
        /// The last card shows the CPR score and the flow fraction.
        /// </summary>
        public static TipModel GetEndOfTraining()
        {
            return CreateTextTip(TipType.End, TipMessageType.Results, string.Empty, 0);
        }

        /// <summary>
        /// The improvement hint that follows the ones already in the list: the first call gives
        /// the biggest score reduction, the next the second biggest, and so on. It is shown as a
        /// clip of the recording at the moment that shows the hint best, with the hint's text.
        /// </summary>
        public static IEnumerable<TipModel> GetNextAvailableTipForImprovement(IList<TipModel> tips, bool withInactivity)
        {
            var session = SessionRecordingManager.Selected;
            var tip = GetTipForImprovement(session, tips?.Count ?? 0, withInactivity);
            if (tip == null || tip.TimeStamp < 0)
            {
                return Enumerable.Empty<TipModel>();
            }

            var durationInSec = Math.Max(VideoTipDuration, (int)Math.Ceiling(tip.DurationOfHint / 1000d));
            var isInactivity = tip.HintType == HintType.FlowFraction;
            return new List<TipModel>
            {
                new TipModel
                {
                    TipType = TipType.Improvement,
                    MessageType = TipMessageType.Bad,
                    Message = isInactivity
                        ? SummaryResource.SummaryVideoInactivityPauseLabel
                        : GetHintMessageForImprovement(tip.HintType, tip.HintValue, session),
                    Duration = durationInSec,
                    StartTimeStamp = ToVideoSeconds(session, tip.TimeStamp),
                    IsVideoTip = true,
                    HasInactivity = isInactivity,
                    InactivityDuration = isInactivity ? durationInSec : 0,
                    ScoreReduction = tip.HintValue
                }
            };
        }

        /// <summary>
        /// A card naming the set, then up to count clips of the best moments of that kind, each
        /// centred on the moment 007 reports.
        /// </summary>
        public static List<TipModel> GetSetOfTips(TypeOfSet typeOfSet, int count)
        {
            var session = SessionRecordingManager.Selected;
            var events = GetEvents(session);
            if (!events.Any())
            {
                return null;
            }

            var level = GetPerformanceLevel(session);
            List<long> moments;
            string cardMessage;
            string clipMessage;

            switch (typeOfSet)
            {
                case TypeOfSet.Compression:
                    moments = SessionCalculations.Default.GetListOfBestCompressionSet(events, count);
                    cardMessage = ByLevel(level, SummaryResource.TipBestCompressionPerfectMessage, SummaryResource.TipBestCompressionExpertMessage,
                        SummaryResource.TipBestCompressionGoodMessage, SummaryResource.TipBestCompressionNoviceMessage);
                    clipMessage = SummaryResource.TipCompressionSetMessage;
                    break;
                case TypeOfSet.Ventilation:
                    moments = SessionCalculations.Default.GetListOfBestVentilationSet(events, count);
                    cardMessage = ByLevel(level, SummaryResource.TipBestVentilationPerfectMessage, SummaryResource.TipBestVentilationExpertMessage,
                        SummaryResource.TipBestVentilationGoodMessage, SummaryResource.TipBestVentilationNoviceMessage);
                    clipMessage = SummaryResource.TipVentilationSetMessage;
                    break;
                default:
                    moments = new List<long> { SessionCalculations.Default.GetBestVentilationTransition(events) };
                    cardMessage = ByLevel(level, SummaryResource.BestTransitionPerfectMessage, SummaryResource.BestTransitionGoodMessage,
                        SummaryResource.BestTransitionGoodMessage, SummaryResource.BestTransitionNoviceMessage);
                    clipMessage = SummaryResource.TipTransitionSetMessage;
                    break;
            }

            var clips = (moments ?? new List<long>())
                .Where(m => m >= 0)
                .Select(m => new TipModel
                {
                    TipType = TipType.Highlight,
                    MessageType = TipMessageType.Good,
                    Message = $"{GetRandomPraise()} {clipMessage}",
                    Duration = VideoTipDuration,
                    StartTimeStamp = Math.Max(0, ToVideoSeconds(session, m) - VideoTipDuration / 2d),
                    IsVideoTip = true
                })
                .ToList();

            if (!clips.Any())
            {
                return null;
            }

            // The card takes the first clip's time, so ordering by time keeps it with its set.
            clips.Insert(0, CreateTextTip(TipType.Highlight, TipMessageType.Good, cardMessage, clips.Min(c => c.StartTimeStamp)));
            return clips;
        }

        /// <summary>
        /// The hint for the score reduction at the given index, biggest first, with the moment
        /// that shows it best. Null when the session has no score or fewer hints.
        /// </summary>
        public static IImprovementTip GetTipForImprovement(SessionRecordingManager session, int index, bool withInactivity)
        {
            var sessionData = session?.CurrentSessionData;
            if (sessionData?.Score == null)
            {
                return null;
            }

            // 007 takes the index only within the score's hints.
            var score = sessionData.Score.GetScoreForVideo();
            if (index >= DataIngestion.Default.GetImprovementHint(score).Count())
            {
                return null;
            }

            return SessionCalculations.Default.TipForImprovement(
                score,
                sessionData.CompressionData,
                sessionData.VentilationData,
                withInactivity ? sessionData.CompressionInactivityData : null,
                index);
        }

        public static string GetHintImageForImprovement(HintType hintType, SessionScoringModel score)
        {
            return EmbeddedResourceHelper.GetSvgSource($"SummaryModule.hint_{hintType.ToString().ToLowerInvariant()}");
        }

        /// <summary>
        /// The BestScore wording is used when the session's total score reaches the pass value,
        /// the WorstScore wording otherwise.
        /// </summary>
        public static string GetHintMessageForImprovement(HintType hintType, double hintValue, SessionRecordingManager session)
        {
            if (!HintMessageSuffixes.TryGetValue(hintType, out var suffix))
            {
                suffix = "VentilationVolume";
            }

            var isPassed = (session?.CurrentSessionData?.Score?.TotalScore ?? 0) >= CprConstants.CprScorePassValue;
            var key = $"FirstTipsForImprovement{(isPassed ? "Best" : "Worst")}Score{suffix}";
            return SummaryResource.ResourceManager.GetString(key, SummaryResource.Culture);
        }

        private static TipModel CreateTextTip(TipType tipType, TipMessageType messageType, string message, double startTimeStamp)
        {
            return new TipModel
            {
                TipType = tipType,
                MessageType = messageType,
                Message = message,
                Duration = TextTipDuration,
                StartTimeStamp = startTimeStamp,
                IsVideoTip = false
            };
        }

        private static List<IEvent> GetEvents(SessionRecordingManager session)
        {
            var data = session.CurrentSessionData;
            return DataIngestion.Default.GetListOfEventsFromCprEvents(data.CompressionData, data.VentilationData, data.InactivityData, data.ShockData)?.ToList()
                   ?? new List<IEvent>();
        }

        private static PerformanceLevel GetPerformanceLevel(SessionRecordingManager session)
        {
            var totalScore = session.CurrentSessionStatistic?.SummaryStatisticTotalScore;
            return GetPerformanceLevel(totalScore?.CprScore ?? 0, totalScore?.FlowFraction ?? 0);
        }

        /// <summary>
        /// Event times count in ms from the first event; the recording started before it by the
        /// gap between the session start and the first event.
        /// </summary>
        private static double ToVideoSeconds(SessionRecordingManager session, long eventTimeInMs)
        {
            var data = session.CurrentSessionData;
            var gap = (data.FirstEventStartTime - data.SessionStartTime).TotalSeconds;
            return Math.Round(Math.Max(0, gap) + eventTimeInMs / 1000d, 1);
        }

        private static string ByLevel(PerformanceLevel level, string perfect, string expert, string intermediate, string novice)
        {
            switch (level)
            {
                case PerformanceLevel.Perfect:
                    return perfect;
                case PerformanceLevel.Expert:
                    return expert;
                case PerformanceLevel.Intermediate:
                    return intermediate;
                default:
                    return novice;
            }
        }

        private static string GetRandomPraise()
        {
            var words = new[] { SummaryResource.TipRandomWordAwesome, SummaryResource.TipRandomWordGreat, SummaryResource.TipRandomWordPerfect };
            return words[Randomizer.Current.Next(words.Length)];
        }

        private class ScoreForMessageLevel : IScoreForMessageLevel
        {
            public int TotalScore { get; set; }
            public int PercentageHandsOnTime { get; set; }
        }
    }
}
