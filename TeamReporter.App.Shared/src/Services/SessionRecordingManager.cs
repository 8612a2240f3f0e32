/*
 * Holds the state of one CPR training session recording and turns the manikin's data and the
 * recorded video into summary statistics, debrief review tabs and a highlight video. Two static
 * instances exist: Current, and Selected, which SaveSessionAsSelected fills with a JSON deep copy
 * of Current and the restore methods replace from JSON. SaveSessionData and
 * RestoreLatestSessionData round-trip an instance through a single-line JSON file in local
 * storage, so a session survives an app restart. UpdateSessionStatistic waits for the manikin's
 * score, reads its BLE statistics and then runs UpdateStatisticTipForImprovement and UpdatePauses.
 * ProcessHighlightVideo later uses that statistic to build tips and render the highlight video.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json;
using PanCardView.Extensions;
using PropertyChanged;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;
using TeamReporter.DataBase.Models;
using TeamReporter.DataBase.Models.Statistic;
using IEvent = Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction.IEvent;
using DataIngestion = Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing.DataIngestion;
using IDataIngestion = Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing.IDataIngestion;
using SessionCalculations = Zalrevel.TeamReporter.SummaryVideoLabelCreator.SessionCalculations;
using Zalrevel.Ble.ServiceDefinitions;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

#endregion

namespace TeamReporter.App.Shared.Services
{
	/// <summary>
	/// Every public property uses the same setter pattern and raises PropertyChanged only when the
	/// value really changes. TimeSpan, int, bool and enum values are compared by value, Protocol by
	/// ordinal string comparison, and the model objects with Equals. Assigning the same value twice
	/// notifies once. Json.NET serializes these public properties whenever a session is saved or
	/// copied.
	/// </summary>
	public class SessionRecordingManager : INotifyPropertyChanged
	{
		/// <summary>
		/// Tolerance used by UpdatePauses, as a fraction of the manikin episode length. For an
		/// episode of 360000 it is 7200, and a negative pause remainder up to that size is absorbed
		/// into the manikin duration instead of becoming an Other pause.
		/// </summary>
		private const double PercentageThreshhold = 0.02;
		/// <summary>
		/// File name that SaveSessionData writes and RestoreLatestSessionData reads, resolved to a
		/// local path through IDeviceStorageService.
		/// </summary>
		public static string SessionDataFileName => "last_session.json";

		private SessionType _sessionType;
		private SessionState _sessionState;
		private SessionModel _currentSessionData;
		private SessionStatisticModel _currentSessionStatistic;
		private CprDataModel _currentCprData = new CprDataModel();
		private SessionLimitsSettingsModel _sessionLimitsSettings = new SessionLimitsSettingsModel();
		private SessionManikinInfo _manikinInfo = new SessionManikinInfo();
		private TimeSpan _sessionTime;
		private TimeSpan _savedSessionTime;
		private string _protocol;
		private int _currentTipIndex;
		/// <summary>
		/// Difference between the manikin's episode length and the saved recording time, set by
		/// GetSummaryVideoTips.
		/// </summary>
		private TimeSpan _manikinSessioAndVideoGap;
		private bool _hasAedOrShockLink;
		private HightlightVideoState _hightlightVideoState;

		/// <summary>
		/// Instances are created in code only inside this class: for the static properties, in the
		/// restore methods and in SaveSessionAsSelected's copy.
		/// </summary>
		private SessionRecordingManager()
		{
		}

		//==================== Properties ====================
		public static SessionRecordingManager Current { get; private set; } = new SessionRecordingManager();
		/// <summary>
		/// Current has a private setter, so only RestoreLatestSessionData replaces it. Selected can
		/// be replaced from outside. GetReviewData, GetSummaryVideoTips and ProcessHighlightVideo
		/// read Selected rather than the instance they are called on.
		/// </summary>
		public static SessionRecordingManager Selected { get; set; } = new SessionRecordingManager();

		public static TimeSpan DefaultSessionTime => TimeSpan.FromMinutes(6);
		public static TimeSpan DefaultHPCPRAssessmentSessionTime => TimeSpan.FromMinutes(6);

        // General properties
		public SessionType SessionType
		{
			get => _sessionType;
			set
			{
				if (_sessionType != value)
				{
					_sessionType = value;
					OnPropertyChanged();
				}
			}
		}

		public SessionState SessionState
		{
			get => _sessionState;
			set
			{
				if (_sessionState != value)
				{
					_sessionState = value;
					OnPropertyChanged();
				}
			}
		}

		public SessionModel CurrentSessionData
        {
            get => _currentSessionData;
            set
            {
                if (Equals(_currentSessionData, value))
                {
                    return;
                }

                _currentSessionData = value;
                OnPropertyChanged();
            }
        }

        public SessionStatisticModel CurrentSessionStatistic
        {
            get => _currentSessionStatistic;
            set
            {
                if (Equals(_currentSessionStatistic, value))
                {
                    return;
                }

                _currentSessionStatistic = value;
                OnPropertyChanged();
            }
        }

        public CprDataModel CurrentCprData
        {
            get => _currentCprData;
            set
            {
                if (Equals(_currentCprData, value))
                {
                    return;
                }

                _currentCprData = value;
                OnPropertyChanged();
            }
        }

        public SessionLimitsSettingsModel SessionLimitsSettings
        {
            get => _sessionLimitsSettings;
            set
            {
                if (Equals(_sessionLimitsSettings, value))
                {
                    return;
                }

                _sessionLimitsSettings = value;
                OnPropertyChanged();
            }
        }

        public SessionManikinInfo ManikinInfo
        {
            get => _manikinInfo;
            set
            {
                if (Equals(_manikinInfo, value))
                {
                    return;
                }

                _manikinInfo = value;
                OnPropertyChanged();
            }
        }

		public TimeSpan SessionTime
		{
			get => _sessionTime;
			set
			{
				if (_sessionTime == value)
				{
					return;
				}

				_sessionTime = value;
				OnPropertyChanged();
			}
		}

		public TimeSpan SavedSessionTime
		{
			get => _savedSessionTime;
			set
			{
				if (_savedSessionTime == value)
				{
					return;
				}

				_savedSessionTime = value;
				OnPropertyChanged();
			}
		}

		public string Protocol
		{
			get => _protocol;
			set
			{
				if (string.Equals(_protocol, value, StringComparison.Ordinal))
				{
					return;
				}

				_protocol = value;
				OnPropertyChanged();
			}
		}

		public int CurrentTipIndex
		{
			get => _currentTipIndex;
			set
			{
				if (_currentTipIndex == value)
				{
					return;
				}

				_currentTipIndex = value;
				OnPropertyChanged();
			}
		}

		public TimeSpan ManikinSessioAndVideoGap
		{
			get => _manikinSessioAndVideoGap;
			set
			{
				if (_manikinSessioAndVideoGap == value)
				{
					return;
				}

				_manikinSessioAndVideoGap = value;
				OnPropertyChanged();
			}
		}

		public bool HasAedOrShockLink
		{
			get => _hasAedOrShockLink;
			set
			{
				if (_hasAedOrShockLink == value)
				{
					return;
				}

				_hasAedOrShockLink = value;
				OnPropertyChanged();
			}
		}

		public HightlightVideoState HightlightVideoState
		{
			get => _hightlightVideoState;
			set
			{
				if (_hightlightVideoState == value)
				{
					return;
				}

				_hightlightVideoState = value;
				OnPropertyChanged();
			}
		}

		//==================== Events ====================
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName supplies the calling property's name, so setters call this without
		/// arguments. The null-conditional invoke does nothing when there are no subscribers.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		//==================== Methods ====================

		/// <summary>
		/// Restore the latest session after closing the app
		/// </summary>
		public static bool RestoreLatestSessionData()
        {
            // Any failure is caught and reported as false: a missing file, unreadable JSON, or
            // null session data or video path. If Current was already assigned before the failure,
            // it stays replaced.
            try
            {
                using var sr = new StreamReader(App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionDataFileName));
                // Only the first line is read. SaveSessionData writes the JSON with default
                // formatting, which has no line breaks, so the whole document is on that line.
                var json = sr.ReadLine();
                // Deserializing twice gives Current and Selected separate objects, so edits to one
                // do not show in the other.
                Current = JsonConvert.DeserializeObject<SessionRecordingManager>(json);
                Selected = JsonConvert.DeserializeObject<SessionRecordingManager>(json);
                // Returns true only when the restored session's video file still exists in local
                // storage. The session data stays restored even when this returns false.
                return File.Exists(App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(Selected.CurrentSessionData.VideoFilePath));
            }
            catch
            {
                return false;
            }
        }

        public static SessionRecordingManager RestoreSessionDataFromJson(string json)
        {
            try
            {
                // Replaces Selected with the parsed session and returns it. Malformed JSON leaves
                // Selected unchanged and returns null.
                Selected = JsonConvert.DeserializeObject<SessionRecordingManager>(json);
                return Selected;
            }
            catch
            {
                return null;
            }
        }

        public static SessionRecordingManager RestoreSessionDataFromSSJ(string ssjJson)
        {
            try
            {
                // If parsing the SSJ text throws, null is returned and Selected is left as it was.
                // Otherwise Selected is replaced by a new manager with default values.
                Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.SsjFileWriter.FromJson(ssjJson);
                Selected = new SessionRecordingManager();
                return Selected;
            }
            catch
            {
                return null;
            }
        }

		public static void SaveSessionAsSelected()
		{
			// Serializing Current and deserializing the text yields a deep copy, so later changes
			// to Current during a new recording do not alter Selected. Only what Json.NET
			// round-trips is copied.
			Selected = JsonConvert.DeserializeObject<SessionRecordingManager>(JsonConvert.SerializeObject(Current));
		}

		// Save the latest session if the app is closed by accident
		public void SaveSessionData()
        {
            var destinationPath = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionDataFileName);

            // The old file is deleted first because File.OpenWrite does not truncate. Writing a
            // shorter JSON over a longer one would leave trailing bytes of the old text, and
            // RestoreLatestSessionData would then fail to parse it.
            if (File.Exists(destinationPath))
            {
                File.Delete(destinationPath);
            }

            using var sw = new StreamWriter(File.OpenWrite(destinationPath));
            {
                var json = JsonConvert.SerializeObject(this);
                sw.Write(json);

                // The pending-session flag is set only after the JSON has been written. An
                // exception from the delete or the write leaves the flag as it was.
                Preferences.Set(ApplicationPreferences.HasPendingSession, true);
            }
        }

        public void ClearSessionData(bool withLocalVideo)
        {
            if (withLocalVideo)
            {
                // The video path is resolved only when one is stored. A failed delete is ignored,
                // so the reset below always runs.
                var localPath = CurrentSessionData?.VideoFilePath == null ? null : App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(CurrentSessionData.VideoFilePath);

                if (localPath != null)
                {
                    try
                    {
                        if (File.Exists(localPath))
                        {
                            File.Delete(localPath);
                        }
                    }
                    catch(Exception)
                    { }
                }
            }

            // Only the per-recording data is reset. SessionType, SessionState, Protocol,
            // SessionLimitsSettings, SessionTime, HasAedOrShockLink, ManikinSessioAndVideoGap and
            // HightlightVideoState keep their values. Neither the saved JSON file nor the
            // pending-session preference is touched.
            CurrentSessionData = null;
            CurrentSessionStatistic = null;
            CurrentCprData = new CprDataModel();
            ManikinInfo = new SessionManikinInfo();
            SavedSessionTime = TimeSpan.Zero;
            CurrentTipIndex = 0;
        }

		public IList<TipModel> GetSummaryVideoTips(int totalScore, int handsOnTime)
		{
			// Resets the tip cursor and configures the manikin's summary video with the current
			// limits before any tips are built.
			CurrentTipIndex = 0;
			ManikinManager.Current.ConfigureSummaryVideo(SessionLimitsSettings);

            var performanceLevel = SummaryStatisticHelper.GetPerformanceLevel(totalScore, handsOnTime);
            List<TipModel> videoTips = new List<TipModel>();
			
            try
			{
				//List with pauses for video and improvements things separately
				var endOfVideoTips = new List<TipModel>();
				var improvementtips = new List<TipModel>();

				// Example of the gap: an episode of 370000 ms against a saved recording time of
				// 6:00 gives 10 seconds. A null CurrentSessionData throws here, and the method
				// returns the still-empty list.
				ManikinSessioAndVideoGap = TimeSpan.FromMilliseconds(CurrentSessionData.EpisodeDuration.LengthOfEpisode) - SavedSessionTime;

				//Start Training Summary
				videoTips.Add(SummaryStatisticHelper.GetStartOfTraining(performanceLevel));

				//Videos
				//performance lavel - count of set
				var countOfSets = Enum.GetValues(typeof(Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance.PerformanceLevel)).Count() - (int)performanceLevel;
				// countOfSets is the number of PerformanceLevel members minus the level's numeric
				// value, and improvement tips fill the rest up to three. With, say, four members
				// and level 2, there are 2 sets and 1 improvement tip. When countOfSets is 3 or
				// more, countOfImprovements is zero or negative and the improvement loop does not
				// run.
				var countOfImprovements = 3 - countOfSets;

				var isTooDeepCompressionsEnabled = Selected.SessionLimitsSettings.IsTooDeepCompressionsEnabled;

				for (int i = 0; i < countOfImprovements; i++)
				{
					// Each pass hands the tips chosen so far to GetNextAvailableTipForImprovement.
					// AddTipsToList drops null tips and tips whose StartTimeStamp is -1.
					AddTipsToList(improvementtips, SummaryStatisticHelper.GetNextAvailableTipForImprovement(improvementtips, false));
				}

				//Video Tips
				for (int i = 0; i < countOfSets; i++)
				{
					// The set index is cast to TypeOfSet, so set i is the TypeOfSet with value i.
					// Within a set, non-video tips come before video tips because false sorts
					// before true, and each group is ordered by start time. A null set adds
					// nothing.
					AddTipsToList(endOfVideoTips, SummaryStatisticHelper.GetSetOfTips((TypeOfSet)i, 3)?.OrderBy(x => x.IsVideoTip)
																										   .ThenBy(x => x.StartTimeStamp));
				}

				//Checking for improvement things
				//used for endoffvideoimprovements
				var orderedImprovementTips = improvementtips.OrderBy(x => x.StartTimeStamp);
				// Final order: start message, improvement tips by start time, set tips in set
				// order, then the end message and the end-of-training item.
				if (orderedImprovementTips.Any())
				{
					videoTips.AddRange(orderedImprovementTips);
				}

				if (endOfVideoTips.Any())
				{
					videoTips.AddRange(endOfVideoTips);
				}

				//End of Training Summary
				videoTips.Add(SummaryStatisticHelper.GetEndMessageOfTraining());
				videoTips.Add(SummaryStatisticHelper.GetEndOfTraining());
			}
			catch (Exception)
			{ }

			// Any exception stops building and returns the tips gathered so far, which may lack
			// the end items.
			return videoTips;
		}

        /// <summary>
        /// This is required to correctly count the DURATION of the event when processing pauses
        /// </summary>
        public void ProccessingSessionPausesData()
        {
            var pauses = CurrentSessionData.SessionPauses;
            // A session without pauses leaves the episode untouched.
            if (!pauses.Any())
            {
                return;
            }

            // Each pause is subtracted from the episode length, and StopTime is moved to StartTime
            // plus the new length. For example, an episode of 400000 with pauses of 30000 and
            // 10000 becomes 360000. A second call subtracts the pauses again, so this must run
            // only once per session.
            CurrentSessionData.EpisodeDuration.LengthOfEpisode -= pauses.Sum(pause => pause.Duration);
            CurrentSessionData.EpisodeDuration.StopTime = CurrentSessionData.EpisodeDuration.StartTime + CurrentSessionData.EpisodeDuration.LengthOfEpisode;
        }

		/// <summary>
		/// Builds four tabs in a fixed order: initial assessment, CCF pauses, compressions,
		/// ventilations. All of them are built from Selected, not from this instance.
		/// </summary>
		public IEnumerable<SummaryReviewModel> GetReviewData()
		{
			var reviewData = new List<SummaryReviewModel>();
			var assessmentTab = new SummaryReviewModel
			{
				Type = DebriefTab.InitialAssessment,
				Cycles = new List<CycleModel>
				{
					new CycleModel
					{
						// TimeToFirstEvent is stored in seconds and converted here to milliseconds
						// to match the other tabs' durations. The assessment tab is a single cycle
						// starting at 0.
						Duration = (long)TimeSpan.FromSeconds(Selected.CurrentSessionStatistic.SummaryStatisticAssessment.TimeToFirstEvent).TotalMilliseconds,
						IsGood = Selected.CurrentSessionStatistic.SummaryStatisticAssessment.IsGoodAssessment,
						StartTime = 0
					}
				}
			};
			reviewData.Add(assessmentTab);

			var sessionData = Selected.CurrentSessionData;
			
			// Compression, ventilation, inactivity and shock records are merged into one event
			// list and then grouped into cycles. The compression and ventilation tabs below filter
			// those cycles by EventType.
			var events = DataIngestion.Default.GetListOfEventsFromCprEvents(sessionData.CompressionData, sessionData.VentilationData, sessionData.InactivityData, sessionData.ShockData);
			var eventCycles = DataIngestion.Default.GetCycles(events, Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.None);
			// Event times count from the first event, and this offset moves them onto the session
			// clock. A first event 5 s after the session start adds 5000 ms to every StartTime
			// below.
			var sessionStartTimeTransition = (long)(sessionData.FirstEventStartTime - sessionData.SessionStartTime).TotalMilliseconds;
			
			var pausesTab = new SummaryReviewModel()
			{
				Type = DebriefTab.CCF
			};

			try
            {
				// A pause counts as good when it lasts 10 seconds or less, so 9800 ms is good and
				// 10200 ms is not. The try covers only the GetAllPauses call; the Select is
				// deferred until the tab's Cycles are enumerated. A null result leaves Cycles
				// null.
				var allPauses = SessionCalculations.Default.GetAllPauses(events, false);

				pausesTab.Cycles = allPauses?.Select(p => new CycleModel
				{
					IsGood = TimeSpan.FromMilliseconds(p.TransitionDuration).TotalSeconds <= 10,
					Duration = p.TransitionDuration,
					StartTime = p.StartTransitionTimeStamp + sessionStartTimeTransition
				});
			}
			catch
			{ }

			reviewData.Add(pausesTab);

			// A compression cycle is good when its share of good events exceeds
			// CprConstants.GoodPercentageCopressionsCycleThreshold. Each cycle starts at its first
			// event's time plus the session offset. Like the pauses, this projection is deferred.
			var compressionsTab = new SummaryReviewModel
			{
				Type = DebriefTab.Compressions,
				Cycles = eventCycles?.Where(c => c.EventType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.Compression).Select(c => new CycleModel()
				{
					IsGood = c.PercentageOfGoodEvents > CprConstants.GoodPercentageCopressionsCycleThreshold,
					StartTime = c.Events.First().EventStartTime + sessionStartTimeTransition,
                    Duration = c.CycleDuration
                })
			};
			reviewData.Add(compressionsTab);

			// Ventilation cycles use a fixed threshold of more than 50 percent good events, so a
			// cycle at exactly 50 is not good.
			var ventilationsTab = new SummaryReviewModel
			{
				Type = DebriefTab.Ventilations,
				Cycles = eventCycles?.Where(c => c.EventType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.Ventilation).Select(c => new CycleModel()
				{
					IsGood = c.PercentageOfGoodEvents > 50,
					StartTime = c.Events.First().EventStartTime + sessionStartTimeTransition,
                    Duration = c.CycleDuration
                })
			};
			reviewData.Add(ventilationsTab);
			
			return reviewData;
		}

        public async Task<SessionStatisticModel> UpdateSessionStatistic()
		{
			// An empty statistic is published straight away and the tip cursor is reset. The
			// filled statistic replaces it only at the end.
			CurrentSessionStatistic = new SessionStatisticModel();
			CurrentTipIndex = 0;

			var timeToWait = 10000;
			const int incrementalDelay = 300;
			var timeElapsed = 0;

			// Polls every 300 ms until the manikin reports an updated score or the elapsed count
			// reaches 10000. The check comes before each delay, so the wait lasts at most 34
			// delays, about 10.2 s.
			while (!ManikinManager.Current.SessionInfo.HasUpdatedScore && timeElapsed < timeToWait)
			{
				await Task.Delay(incrementalDelay);
				timeElapsed += incrementalDelay;
			}

			// Without an updated score the method returns null, and CurrentSessionStatistic stays
			// the empty model set above.
			if (!ManikinManager.Current.SessionInfo.HasUpdatedScore)
			{
				return null;
			}

            var device = ManikinManager.Current.Device;

			// FillManikinData runs first. BLE app version, serial number and manikin type are then
			// taken from ManikinManager, overwriting any values it set for those three.
			await ManikinInfo.FillManikinData(device);
			
            ManikinInfo.BLEAppVersion = ManikinManager.Current.FirmwareInfo.BLEAppVersion;
            ManikinInfo.SerialNumber = ManikinManager.Current.DeviceInfo.SerialNumber;
            ManikinInfo.ManikinType = ManikinManager.Current.DeviceInfo.ManikinType;



            // Each BLE characteristic below is read only when the device exposes it. A missing one
            // leaves its fields in statistic at defaults and in CurrentCprData at their previous
            // values.
            var statistic = new SessionStatisticModel();

            if (await SessionServiceDefinition.CompressionDepthStatistics.HasCharacteristicAsync(device))
			{
				var newStatistic = await SessionServiceDefinition.CompressionDepthStatistics.ReadAsync(device, false);

				statistic.SummaryStatisticCompression.CompressionGoodDepthPercent = newStatistic.PctAdequateDepth.ToValidatedPercentageValue();
				statistic.SummaryStatisticCompression.CompressionGoodReleasePercent = newStatistic.PctCompWithCompleteRelease.ToValidatedPercentageValue();
				statistic.SummaryStatisticCompression.CompressionMeanDepth = newStatistic.AverageCompressionDepth;
				statistic.SummaryStatisticCompression.CompressionToShallowPercent = newStatistic.PctTooShallowDepth.ToValidatedPercentageValue();
				statistic.SummaryStatisticCompression.CompressionToDeepPercent = newStatistic.PctTooDeepDepth.ToValidatedPercentageValue();
				statistic.SummaryStatisticCompression.CompressionWithCompleteReleasePercent = newStatistic.PctCompWithCompleteRelease.ToValidatedPercentageValue();
				statistic.SummaryStatisticCompression.CompressionLimits = SessionLimitsSettings.CompressionLimits;
				statistic.SummaryStatisticCompression.IsTooDeepCompressionsEnabled = SessionLimitsSettings.IsTooDeepCompressionsEnabled;

				CurrentCprData.CompressionDepthStatistics = new CompressionDepthStatistics
				{
					AverageCompressionDepth = newStatistic.AverageCompressionDepth,
					PctAdequateDepth = newStatistic.PctAdequateDepth.ToValidatedPercentageValue(),
					PctCompWithCompleteRelease = newStatistic.PctCompWithCompleteRelease.ToValidatedPercentageValue(),
					PctTooDeepDepth = newStatistic.PctTooDeepDepth.ToValidatedPercentageValue(),
					PctTooShallowDepth = newStatistic.PctTooShallowDepth.ToValidatedPercentageValue(),
					StdDevCompressionDepth = newStatistic.StdDevCompressionDepth
				};
			}

            if (await SessionServiceDefinition.CompressionRateStatistics.HasCharacteristicAsync(device))
            {
                var newStatistic = await SessionServiceDefinition.CompressionRateStatistics.ReadAsync(device, false);

                statistic.SummaryStatisticCompression.CompressionRate = newStatistic.AverageCompressionRate;
                statistic.SummaryStatisticCompression.CompressionRateToFastPercent = newStatistic.PctCompressionsTooFast.ToValidatedPercentageValue();
                statistic.SummaryStatisticCompression.CompressionRateToSlowPercent = newStatistic.PctCompressionsTooSlow.ToValidatedPercentageValue();
                statistic.SummaryStatisticCompression.CompressionRateLimits = SessionLimitsSettings.CompressionRateLimits;
                // Compression to decompression ratio, computed from the recorded compressions
                // rather than from the BLE read. With TimeToPeak summing to 200 and TimeToStop to
                // 500, ttp is 0.4, the rest is 0.6, and the ratio is 0.4 / 0.6 ≈ 0.67.
                var ttp = (double)CurrentSessionData.CompressionData.Sum(c => c.TimeToPeak) / CurrentSessionData.CompressionData.Sum(c => c.TimeToStop);
                var tt = 1 - ttp;
                statistic.SummaryStatisticCompression.CompressionDecompressionRatio = ttp / tt;

                CurrentCprData.CompressionRateStatistics = new CompressionRateStatistics
                {
                    AverageCompressionRate = newStatistic.AverageCompressionRate,
                    PctAdequateRate = newStatistic.PctAdequateRate.ToValidatedPercentageValue(),
                    PctCompressionsTooFast = newStatistic.PctCompressionsTooFast.ToValidatedPercentageValue(),
                    PctCompressionsTooSlow = newStatistic.PctCompressionsTooSlow.ToValidatedPercentageValue(),
                    StdDevCompressionRate = newStatistic.StdDevCompressionRate
                };
            }

            if (await SessionServiceDefinition.GeneralCompressionStatistics.HasCharacteristicAsync(device))
			{
				var newStatistic = await SessionServiceDefinition.GeneralCompressionStatistics.ReadAsync(device, false);
				
				// PercentHandsOnTime becomes the flow fraction that
				// UpdateStatisticTipForImprovement, UpdatePauses and the highlight tips later
				// read.
				statistic.SummaryStatisticTotalScore.FlowFraction = newStatistic.PercentHandsOnTime;
				statistic.SummaryStatisticSessionScore.CompressionPercent = newStatistic.PercentHandsOnTime;
				statistic.SummaryStatisticSessionScore.AverageNumberOfCompressionsPerCycle = newStatistic.AverageNumberOfCompressionsPerCycle;

				CurrentCprData.GeneralCompressionStatistics = new GeneralCompressionStatistics
				{
					AverageNumberOfCompressionsPerCycle = newStatistic.AverageNumberOfCompressionsPerCycle,
					HandsOnTime = newStatistic.HandsOnTime,
					MaxNumberOfCompressionsPerCycle = newStatistic.MaxNumberOfCompressionsPerCycle,
					MinNumberOfCompressionsPerCycle = newStatistic.MinNumberOfCompressionsPerCycle,
					NumberOfCompressionInactivityPeriods = newStatistic.NumberOfCompressionInactivityPeriods,
					NumberOfCompressionsWithNoErrors = newStatistic.NumberOfCompressionsWithNoErrors,
					PercentHandsOnTime = newStatistic.PercentHandsOnTime,
					TotalNumberOfCompressionCycles = newStatistic.TotalNumberOfCompressionCycles,
					TotalNumberOfCompressions = newStatistic.TotalNumberOfCompressions
				};
			}

			if (await SessionServiceDefinition.HandPositionStatistics.HasCharacteristicAsync(device))
			{
				var newStatistic = await SessionServiceDefinition.HandPositionStatistics.ReadAsync(device, false);
				// A reading of byte.MaxValue is stored as 0 percent. Any other byte is used as the
				// percentage.
				statistic.SummaryStatisticCompression.HandPositionGoodPercent = newStatistic == byte.MaxValue ? 0 : newStatistic;
			}

			// Both ventilation characteristics must be present, because the counts combine the
			// total from the general statistics with the percentages from the volume statistics.
			if (await SessionServiceDefinition.VentilationVolumeStatistics.HasCharacteristicAsync(device) && 
				await SessionServiceDefinition.GeneralVentilationStatistics.HasCharacteristicAsync(device))
			{
				var newStatistic1 = await SessionServiceDefinition.GeneralVentilationStatistics.ReadAsync(device, false);
				var newStatistic = await SessionServiceDefinition.VentilationVolumeStatistics.ReadAsync(device, false);

				statistic.SummaryStatisticVentilation.VentilationGoodPercent = newStatistic.PctVentilationAdequateVolume.ToValidatedPercentageValue();
				statistic.SummaryStatisticVentilation.VentilationHighPercent = newStatistic.PctVentilationExcessiveVolume.ToValidatedPercentageValue();
				statistic.SummaryStatisticVentilation.VentilationLowPercent = newStatistic.PctVentilationShallowVolume.ToValidatedPercentageValue();
				statistic.SummaryStatisticVentilation.AverageVentilationVolume = newStatistic.AvgVentilationVolume;
				statistic.SummaryStatisticVentilation.AverageNumberOfVentilationsPerCycle = newStatistic1.AverageNumberOfVentilationsPerCycle;
				// Each count is total ventilations × percent / 100, rounded by Convert.ToInt32 to
				// the nearest integer with halves to even. Ten ventilations at 75 percent give
				// 7.5, stored as 8; at 65 percent, 6.5 is stored as 6. The three counts need not
				// add up to the total.
				statistic.SummaryStatisticVentilation.VentilationGoodCount = Convert.ToInt32(newStatistic1.NumberOfVentilations * (Convert.ToDouble(newStatistic.PctVentilationAdequateVolume.ToValidatedPercentageValue()) / 100));
				statistic.SummaryStatisticVentilation.VentilationHighCount = Convert.ToInt32(newStatistic1.NumberOfVentilations * (Convert.ToDouble(newStatistic.PctVentilationExcessiveVolume.ToValidatedPercentageValue()) / 100));
				statistic.SummaryStatisticVentilation.VentilationLowCount = Convert.ToInt32(newStatistic1.NumberOfVentilations * (Convert.ToDouble(newStatistic.PctVentilationShallowVolume.ToValidatedPercentageValue()) / 100));
				statistic.SummaryStatisticVentilation.VentilationLimits = SessionLimitsSettings.VentilationLimits;

				CurrentCprData.GeneralVentilationStatistics = new GeneralVentilationStatistics
				{
					AverageNumberOfVentilationsPerCycle = newStatistic1.AverageNumberOfVentilationsPerCycle,
					AvgInflationTime = newStatistic1.AvgInflationTime,
					MaxNumberOfVentilationsPerCycle = newStatistic1.MaxNumberOfVentilationsPerCycle,
					MinNumberOfVentilationsPerCycle = newStatistic1.MinNumberOfVentilationsPerCycle,
					NumberOfVentilations = newStatistic1.NumberOfVentilations,
					TotalNumberOfVentilationCycles = newStatistic1.TotalNumberOfVentilationCycles
				};

				CurrentCprData.VentilationVolumeStatistics = new VentilationVolumeStatistics
				{
					AvgVentilationVolume = newStatistic.AvgVentilationVolume,
					PctVentilationAdequateVolume = newStatistic.PctVentilationAdequateVolume.ToValidatedPercentageValue(),
					PctVentilationExcessiveVolume = newStatistic.PctVentilationExcessiveVolume.ToValidatedPercentageValue(),
					PctVentilationShallowVolume = newStatistic.PctVentilationShallowVolume.ToValidatedPercentageValue(),
					StdDevVentilationVolume = newStatistic.StdDevVentilationVolume
				};
			}

			if (await SessionServiceDefinition.VentilationRateStatistics.HasCharacteristicAsync(device))
			{
				var newStatistic = await SessionServiceDefinition.VentilationRateStatistics.ReadAsync(device, false);

				statistic.SummaryStatisticVentilation.VentilationRate = newStatistic.AvgVentilationRate;
				statistic.SummaryStatisticVentilation.VentilationRateLimits = SessionLimitsSettings.VentilationRateLimits;

				CurrentCprData.VentilationRateStatistics = new VentilationRateStatistics
				{
					AvgVentilationRate = newStatistic.AvgVentilationRate,
					PctVentilationAdequateRate = newStatistic.PctVentilationAdequateRate.ToValidatedPercentageValue(),
					PctVentilationTooFast = newStatistic.PctVentilationTooFast.ToValidatedPercentageValue(),
					PctVentilationTooSlow = newStatistic.PctVentilationTooSlow.ToValidatedPercentageValue(),
					StdDevVentilationRate = newStatistic.StdDevVentilationRate
				};
			}

			var score = CurrentSessionData.Score;			
			// CurrentSessionData.Score.TotalScore must have a value here, because .Value throws
			// otherwise.
			statistic.SummaryStatisticTotalScore.CprScore = CurrentSessionData.Score.TotalScore.Value;
			// Time to first event is stored in whole seconds, rounded by Convert.ToInt64 with
			// halves to even, so 4.6 s becomes 5.
			statistic.SummaryStatisticAssessment.TimeToFirstEvent = Convert.ToInt64((CurrentSessionData.FirstEventStartTime - CurrentSessionData.SessionStartTime).TotalSeconds);
			// HasAedOrShockLink is copied from the static Current, not from this instance.
			statistic.SummaryStatisticAssessment.HasAedOrShockLink = SessionRecordingManager.Current.HasAedOrShockLink;

			// Order matters. The tip needs CprScore and FlowFraction already set, and UpdatePauses
			// reads FlowFraction and CurrentSessionData.
			UpdateStatisticTipForImprovement(statistic, score);
			UpdatePauses(statistic);
			
			CurrentSessionStatistic = statistic;
			return statistic;
		}

		/// <summary>
		/// Chooses the hint for the summary's total score. A Perfect level gets the good-job icon
		/// and message and stops. Otherwise the first improvement tip supplies the image and
		/// message. If no tip is found, HintImage and HintMessage are left as they were.
		/// </summary>
		public void UpdateStatisticTipForImprovement(SessionStatisticModel sessionStats, SessionScoringModel score)
		{
			//check for performance level first
			var performanceLevel = SummaryStatisticHelper.GetPerformanceLevel(sessionStats.SummaryStatisticTotalScore.CprScore, sessionStats.SummaryStatisticTotalScore.FlowFraction);

			if (performanceLevel == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance.PerformanceLevel.Perfect)
			{
				sessionStats.SummaryStatisticTotalScore.HintImage = EmbeddedResourceHelper.GetSvgSource($"SummaryModule.good_job_icon");
				sessionStats.SummaryStatisticTotalScore.HintMessage = SummaryResource.FirstTipsForImprovementBestScoreGood;
				return;
			}

			var tip = SummaryStatisticHelper.GetTipForImprovement(this, 0, false);
			if (tip != null)
			{
                sessionStats.SummaryStatisticTotalScore.HintImage = SummaryStatisticHelper.GetHintImageForImprovement(tip.HintType, score);
                // The message takes the Value of the first entry that GetImprovementHint returns
                // for the video score.
                sessionStats.SummaryStatisticTotalScore.HintMessage = SummaryStatisticHelper.GetHintMessageForImprovement(tip.HintType, Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing.DataIngestion.Default.GetImprovementHint(score.GetScoreForVideo()).FirstOrDefault().Value, this);
            }
		}

		/// <summary>
		/// Fills the pause figures of sessionStats: inactivity totals, pre-shock and post-shock
		/// pauses, ventilation pauses, the longest pause, and an Other pause for time no listed
		/// pause accounts for. Later steps overwrite earlier ones: the inactivity-based longest
		/// pause is replaced whenever the compression branch runs.
		/// </summary>
		public void UpdatePauses(SessionStatisticModel sessionStats)
		{
            if (sessionStats is null)
            {
                return;
            }

            var sessionTotalDuration = TimeSpan.FromMilliseconds(CurrentSessionData.EpisodeDuration.LengthOfEpisode);
            // Null inactivity data counts as zero periods, leaving the average, longest and total
            // at zero. These inactivity durations are read as seconds.
            var inactivitiesCount = CurrentSessionData.CompressionInactivityData?.Count ?? 0;
            var averagePauseTimeSeconds = TimeSpan.FromSeconds(0);
            var longestPauseTimeSeconds = TimeSpan.FromSeconds(0);
            var totalPausesTimeSeconds = TimeSpan.FromSeconds(0);

            if (inactivitiesCount > 0)
            {
                averagePauseTimeSeconds = TimeSpan.FromSeconds(CurrentSessionData.CompressionInactivityData.Sum(inactivity => inactivity.InactivityDuration) / inactivitiesCount);
                longestPauseTimeSeconds = TimeSpan.FromSeconds(CurrentSessionData.CompressionInactivityData.Max(inactivity => inactivity.InactivityDuration));
                totalPausesTimeSeconds = TimeSpan.FromSeconds(CurrentSessionData.CompressionInactivityData.Sum(inactivity => inactivity.InactivityDuration));
            }

			// Clearing first lets the method run again on the same statistic without duplicating
			// pause entries.
			sessionStats.SummaryQCPRStatistic.Pauses?.Clear();

            sessionStats.SummaryStatisticSessionScore.TotalPauses = inactivitiesCount;
            // Text fields use mm:ss, so 75 s shows as 01:15. Whole hours are not shown, so minutes
            // wrap past 59.
            sessionStats.SummaryStatisticSessionScore.AveragePause = averagePauseTimeSeconds.ToString(@"mm\:ss");
            sessionStats.SummaryStatisticSessionScore.AveragePauseTime = averagePauseTimeSeconds;
            sessionStats.SummaryStatisticSessionScore.LongestPause = longestPauseTimeSeconds.ToString(@"mm\:ss");
            sessionStats.SummaryStatisticSessionScore.LongestPauseTime = longestPauseTimeSeconds;
            sessionStats.SummaryStatisticSessionScore.SessionTime = SavedSessionTime.ToString(@"mm\:ss");

            var sessionData = CurrentSessionData;
            var events = Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing.DataIngestion.Default.GetListOfEventsFromCprEvents(sessionData.CompressionData, sessionData.VentilationData, sessionData.InactivityData, sessionData.ShockData);
            // Each shock entry is changed in place inside the Select, and the ToList materializes
            // the result so the entries are changed once.
            var shocks = Zalrevel.TeamReporter.SummaryVideoLabelCreator.SessionCalculations.Default.GetPeriShockEventInfo(events)?.Select(s =>
            {
                // A negative post-shock pause is folded into the pre-shock pause. For example, pre
                // 8000 and post -2000 become pre 6000, post 0 and peri 6000.
                if (s.PostShockPause < 0)
                {
                    // If no pause for video
                    // Postshock pause is negative (from .DLL)
                    s.PreShockPause += s.PostShockPause;
                    s.PostShockPause = 0;
                    s.PeriShockPause = s.PreShockPause;
                }

                // Moves the shock time from first-event time onto the session clock, using the
                // same offset as GetReviewData.
                s.ShockTime = s.ShockTime + (int)(sessionData.FirstEventStartTime - sessionData.SessionStartTime).TotalMilliseconds;

                return s;
            }).ToList();

            // A shock delivered as the very last event, inside the last inactivity window, is
            // added as an extra entry. Its pre-shock pause runs from the last compression's end,
            // and its post-shock pause runs to the end of the episode.
            var lastEvent = events.LastOrDefault();
            if (lastEvent?.EventType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.ShockDelivered)
            {
                var lastCompression = events.LastOrDefault(x => x.EventType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.Inactivity);
                // EventDuration is multiplied by 1000 so the inactivity window can be compared
                // with the millisecond start times.
                if (lastCompression != null && lastEvent.EventStartTime > lastCompression.EventStartTime && lastEvent.EventStartTime < lastCompression.EventStartTime + lastCompression.EventDuration * 1000)
                {
                    var preShockPause = lastEvent.EventStartTime - events.LastOrDefault(x => x.EventType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.Compression).EventEndTime;
                    var postShockPause = sessionTotalDuration.TotalMilliseconds - lastEvent.EventStartTime;
                    shocks.Add(new Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock.PeriShockEventInfo()
                    {
                        ShockTime = (int)lastEvent.EventStartTime,
                        PreShockPause = (int)preShockPause,
                        PostShockPause = (int)postShockPause,
                        PeriShockPause = (int)(preShockPause + postShockPause)
                    });
                }
            }

            if (shocks != null && shocks.Any())
            {
                sessionStats.SummaryStatisticAssessment.HasShockData = true;
                // Time to first shock is the first ShockData start time plus the first-event
                // offset, in whole seconds. A start of 12000 ms plus a 5 s offset gives 17.
                sessionStats.SummaryStatisticAssessment.TimeToFirstShock = Convert.ToInt64((TimeSpan.FromMilliseconds(CurrentSessionData.ShockData.First().StartTime) + (CurrentSessionData.FirstEventStartTime - CurrentSessionData.SessionStartTime)).TotalSeconds);
				// Value is the sum over all shocks, and AverageValue is the mean rounded to one
				// decimal. Pre-shock pauses of 4000 and 6000 give a Value of 10000 and an
				// AverageValue of 5000.
				sessionStats.SummaryQCPRStatistic.Pauses.Add(new PauseModel
                {
                    Type = PauseType.Preshock,
                    AverageValue = Math.Round(shocks.Select(e => (double)e.PreShockPause).Sum() / shocks.Count, 1),
                    Value = shocks.Select(e => (long)e.PreShockPause).Sum()
                });
                sessionStats.SummaryQCPRStatistic.Pauses.Add(new PauseModel
                {
                    Type = PauseType.Postshock,
                    AverageValue = Math.Round(shocks.Select(e => (double)e.PostShockPause).Sum() / shocks.Count, 1),
                    Value = shocks.Select(e => (long)e.PostShockPause).Sum()
                });
            }

            // Shocks is stored even when it is null or empty.
            sessionStats.SummaryQCPRStatistic.Shocks = shocks;

            // Ventilation and longest-pause figures are computed only when compressions were
            // recorded and the flow fraction is below 100.
            if (sessionData.CompressionData.Any() && sessionStats.SummaryStatisticTotalScore.FlowFraction < 100)
            {
                // Ventilation
                var cycles = Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing.DataIngestion.Default.GetCycles(events, Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.None)
                                                                                                               .Where(c => c.EventType != Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.Inactivity && c.EventType != Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event.EventType.None).ToList();
                // Inactivity and None cycles are removed before transitions are looked for.
                var transitions = DataIngestion.Default.FindTransitionsFromCycles(cycles);

                // Missing cycles or transitions are reported to App Center Crashes, and the
                // ventilation pause is skipped. The longest-pause step below still runs.
                if (cycles == null || transitions == null)
                {
                    Crashes.TrackError(new Exception($"Cycles or transitions not found (Cycles: {cycles?.Count ?? 0}, Transitions: {transitions?.Count ?? 0}"));
                }
                else
                {
                    // Only compression-to-ventilation and ventilation-to-compression transitions
                    // longer than 1000 ms count, and their durations are summed. For example, 1500
                    // and 2500 give 4000, while an 800 ms transition is ignored. The sort does not
                    // change the sum.
                    var ventilationPause = transitions.Where(tr => (tr.TransitionType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition.TransitionType.CompressionVentilation || tr.TransitionType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition.TransitionType.VentilationCompression) && tr.TransitionDuration > 1000)
                                                      .OrderBy(tr => tr.TransitionDuration).ToList().Sum(x => x.TransitionDuration);

                    // A Ventilations pause is added only when the sum is positive. Its average
                    // comes separately from GetAverageVentilationPauses.
                    if (ventilationPause > 0)
                    {
                        var averageVentilationPaus = SessionCalculations.Default.GetAverageVentilationPauses(events);
                        sessionStats.SummaryQCPRStatistic.Pauses.Add(new PauseModel
                        {
                            Type = PauseType.Ventilations,
                            Value = Convert.ToInt64(ventilationPause),
                            AverageValue = averageVentilationPaus
                        });
                    }
                }

                var pausesTransition = SessionCalculations.Default.GetAllPauses(events, false);

                var longestTransition = pausesTransition
                                            ?.OrderByDescending(x => x.TransitionDuration)
                                            ?.FirstOrDefault();

                // The longest transition is converted to seconds and rounded to one decimal. With
                // no transitions it is 0.
                var longestPause = longestTransition == null ? 0 : Math.Round(TimeSpan.FromMilliseconds(longestTransition.TransitionDuration).TotalSeconds, 1);

                // When the longest transition runs through a shock, it is replaced by the
                // pre-shock plus post-shock pause of the shock with the largest peri-shock pause.
                // Each part is rounded separately, so 4260 and 2140 ms give 4.3 + 2.1 = 6.4 s.
                if (longestTransition != null && longestTransition.TransitionType == Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition.TransitionType.CompressionShockCompression && shocks != null && shocks.Any())
                {
                    var lastShock = shocks.OrderByDescending(s => s.PeriShockPause).First();

                    longestPause = Math.Round(TimeSpan.FromMilliseconds(lastShock.PreShockPause).TotalSeconds, 1) + Math.Round(TimeSpan.FromMilliseconds(lastShock.PostShockPause).TotalSeconds, 1);
                }

                var longestTimePause = TimeSpan.FromSeconds(longestPause);

                // These overwrite the inactivity-based longest pause set earlier in this method.
                sessionStats.SummaryQCPRStatistic.LongestPause = longestPause;
                sessionStats.SummaryStatisticSessionScore.LongestPauseTime = longestTimePause;
                sessionStats.SummaryStatisticSessionScore.LongestPause = longestTimePause.ToString(@"mm\:ss");
            }

            // TotalSessionDuration is the recording time in whole seconds.
            // ManikinTotalSessionDuration is the manikin's episode length as stored.
            sessionStats.SummaryQCPRStatistic.TotalSessionDuration = Convert.ToInt64(SavedSessionTime.TotalSeconds);
            sessionStats.SummaryQCPRStatistic.ManikinTotalSessionDuration = CurrentSessionData.EpisodeDuration.LengthOfEpisode;
            sessionStats.SummaryQCPRStatistic.FlowFraction = sessionStats.SummaryStatisticTotalScore.FlowFraction;

            // An Other pause covers time not explained by flow time, the listed pauses and
            // compression inactivity: remainder = episode − listed pauses − inactivity − episode ×
            // flow fraction. With an episode of 360000, flow of 80 percent (288000), listed pauses
            // of 40000 and inactivity of 20000, the remainder is 12000.
            if (sessionStats.SummaryQCPRStatistic.Pauses.Any() || inactivitiesCount > 0)
            {
                var percentTreshold = CurrentSessionData.EpisodeDuration.LengthOfEpisode * SessionRecordingManager.PercentageThreshhold; // 2%
                var compressionInactivityDuration = CurrentSessionData.CompressionInactivityData?.Sum(inactivity => inactivity.InactivityDuration) ?? 0;
                var totalPausesDuration = (sessionStats.SummaryQCPRStatistic.Pauses?.Sum(p => p.Value) ?? 0) + compressionInactivityDuration;
                var flowTime = Convert.ToInt64(CurrentSessionData.EpisodeDuration.LengthOfEpisode * (sessionStats.SummaryStatisticTotalScore.FlowFraction / 100.0));
                var totalPauseTime = CurrentSessionData.EpisodeDuration.LengthOfEpisode - totalPausesDuration - flowTime;

                // Any positive remainder becomes an Other pause, and so does a negative remainder
                // larger than the 2 percent tolerance.
                if (totalPauseTime > 0 || Math.Abs(totalPauseTime) > percentTreshold)
                {
                    // Value is inactivity plus remainder, 32000 in the example above. Without
                    // inactivity, the average is the remainder itself. Otherwise inactivity plus
                    // remainder is divided by the number of inactivity periods, for example (20000
                    // + 12000) / 4 = 8000.
                    sessionStats.SummaryQCPRStatistic.Pauses.Add(new PauseModel
                    {
                        Type = PauseType.Other,
                        Value = compressionInactivityDuration + totalPauseTime,
                        AverageValue = compressionInactivityDuration == 0 ? totalPauseTime : (CurrentSessionData.CompressionInactivityData.Sum(inactivity => inactivity.InactivityDuration) + totalPauseTime) / inactivitiesCount
                    });
                }
                else
                {
                    // A small negative remainder is added back to the manikin duration instead.
                    // For example, -3000 against a tolerance of 7200 turns 360000 into 363000.
                    sessionStats.SummaryQCPRStatistic.ManikinTotalSessionDuration = sessionStats.SummaryQCPRStatistic.ManikinTotalSessionDuration - totalPauseTime;
                }
            }
        }

        /// <summary>
        /// The recorded session video as a LibVLC media item on the app's shared LibVLC.
        /// </summary>
        public LibVLCSharp.Shared.Media GetSessionVideo()
        {
            // CurrentSessionData and its VideoFilePath must be set. The stored path is resolved
            // through IDeviceStorageService to a local file URI.
            var localPath = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(CurrentSessionData.VideoFilePath);
            return new LibVLCSharp.Shared.Media(App.Container.Resolve<LibVLCLifeCycleManager>().LibVLC, new Uri(localPath));
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it and learn the outcome only through
        /// HightlightVideoState, which moves to Proccessing and then to Ready or Failed. Every
        /// exception is caught inside, because one escaping an async void method would not reach
        /// the caller.
        /// </summary>
        public async void ProcessHighlightVideo()
		{
			try
			{
				// A second call while a run is processing returns at once.
				if (HightlightVideoState == HightlightVideoState.Proccessing)
				{
					return;
				}

				HightlightVideoState = HightlightVideoState.Proccessing;
				var totalScore = CurrentSessionStatistic.SummaryStatisticTotalScore;
                // Tips are built from the stored statistic, so UpdateSessionStatistic must have
                // set CurrentSessionStatistic first. A null statistic lands in the catch and sets
                // Failed.
                var tips = GetSummaryVideoTips(totalScore.CprScore, totalScore.FlowFraction);

                // On iOS this may convert the video and change CurrentSessionData.VideoFilePath,
                // so the highlights path below is derived from the converted file.
                var videoToUse = await GetGuaranteedMP4Video(this);

                TipsVideoHelper.ProcessTipsToVideo(CurrentSessionData.Id, videoToUse, tips);
				CurrentSessionData.HighlightVideoFilePath = TipsVideoHelper.ToHighlightsPath(CurrentSessionData.VideoFilePath);
				HightlightVideoState = HightlightVideoState.Ready;
				// The session saved here is Selected's, not necessarily this instance's. It is
				// saved on both success and failure, so the state survives a restart.
				SessionRecordingManager.Selected.SaveSessionData();
            }
			catch (Exception e)
			{
				HightlightVideoState = HightlightVideoState.Failed;
				SessionRecordingManager.Selected.SaveSessionData();
				Crashes.TrackError(e);
			}
		}

		/// <summary>
		/// Adds each tip through AddTipToList. A null or empty sequence adds nothing.
		/// </summary>
		private void AddTipsToList(IList<TipModel> collection, IEnumerable<TipModel> tips)
		{
			if (tips != null && tips.Any())
			{
				foreach (var tip in tips)
				{
					AddTipToList(collection, tip);
				}
			}
		}

		private void AddTipToList(IList<TipModel> collection, TipModel tip)
		{
			// Null tips and tips whose StartTimeStamp is -1 are not added.
			if (tip != null && tip.StartTimeStamp != -1)
			{
				collection.Add(tip);
			}
		}

        /// <summary>
        /// On iOS the recorded .mov video is converted to mp4 before it is processed
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        async Task<string> GetGuaranteedMP4Video(SessionRecordingManager session)
        {
            var deviceStorageService = App.Container.Resolve<IDeviceStorageService>();

            try
            {
                // Only iOS paths ending in lowercase .mov are converted. EndsWith is
                // case-sensitive, so a path ending in .MOV is left as it is. The converted path
                // replaces VideoFilePath on the session itself.
                if (Device.RuntimePlatform == "iOS" && session.CurrentSessionData.VideoFilePath.EndsWith(".mov"))
                {
                    var videoBefore = session.CurrentSessionData.VideoFilePath;
                    var stopwatch = Stopwatch.StartNew();
                    session.CurrentSessionData.VideoFilePath = await deviceStorageService.ConvertVideo(session.CurrentSessionData.VideoFilePath);
                    stopwatch.Stop();

                    // Sends the conversion time in milliseconds to App Center Analytics, together
                    // with the before and after paths and the device name and model.
                    Analytics.TrackEvent("Convert MOV > MP4", new Dictionary<string, string>
                    {
                        { "Video Before", videoBefore },
                        { "Video After", session.CurrentSessionData.VideoFilePath },
                        { "Device Name", DeviceInfo.Name },
                        { "Device Model", DeviceInfo.Model },
                        { "Converting Duration", stopwatch.ElapsedMilliseconds.ToString() }
                    });
                }
            }
            catch
            { }

            // Exceptions from the conversion are ignored. Whatever path is stored on the session
            // at that point is resolved to a local file path and returned.
            return deviceStorageService.GetLocalFilePath(session.CurrentSessionData.VideoFilePath);
        }
    }
}
