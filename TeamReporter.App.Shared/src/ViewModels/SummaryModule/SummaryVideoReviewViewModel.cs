/*
 * Builds the review-screen state for the selected recorded session: chart data for compressions,
 * rate and ventilations, plus pause and hand-position bands along a shared time axis. The
 * constructor takes the session from SessionRecordingManager.Selected and merges its compression,
 * ventilation, inactivity and shock data into one event list. It anchors every millisecond offset
 * to the first event's UTC instant through ConvertMsToDateTime. It then computes, for each chart,
 * a piecewise vertical scale whose below-limit, inside-limit and above-limit bands together span
 * 100 units. Only after that does it build the paths, points and areas. Each settable property
 * notifies the view through OnPropertyChanged when reassigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Abstractions.Chart;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Models.SummaryModule.Charts;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.DataBase.Models;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.ViewModels.SummaryModule
{
    public partial class SummaryVideoReviewViewModel : BaseViewModel
    {
        /// <summary>
        /// Layout heights of the compressions chart. The first part (80) holds the band from zero
        /// up to the lower limit. The second part (50) holds the 30-high mask band between the
        /// limits plus the 20 left above it.
        /// </summary>
        private const double CompressionsChartFirstPartHeightValueConst = 80;
        private const double CompressionsChartSecondPartHeightValueConst = 50;
        private const double CompressionsChartMaskHeightValueConst = 30;

        /// <summary>
        /// Top of the compressions value range; depths from the upper limit up to 70 share the band
        /// above the mask.
        /// </summary>
        private const double CompressionMaxValueConst = 70;

        /// <summary>
        /// The rate mask (30) sits in the middle of the 75-high rate chart, leaving 22.5 above it
        /// and 22.5 below it.
        /// </summary>
        private const double RateChartMaskHeightValueConst = 30;
        private const double RateChartHeightValueConst = 75;

        /// <summary>
        /// Fixed rate scale: 0–100 maps below the mask, 100–120 inside it and 120–180 above it.
        /// RateLimitLowerValueConst also serves as the 100-unit total span in all three trending
        /// calculations.
        /// </summary>
        private const double RateMaxValueConst = 180;
        private const double RateLimitLowerValueConst = 100;
        private const double RateLimitUpperValueConst = 120;

        /// <summary>
        /// Ventilations layout: the second part (70) is the 30-high mask plus the 40 below it, and
        /// the first part (20) is the band above the upper limit.
        /// </summary>
        private const double VentilationsChartFirstPartHeightValueConst = 20;
        private const double VentilationsChartSecondPartHeightValueConst = 70;
        private const double VentilationsChartMaskHeightValueConst = 30;

        private double _compressionsChartFirstPartHeight = CompressionsChartFirstPartHeightValueConst;
        public double CompressionsChartFirstPartHeight
        {
            get => _compressionsChartFirstPartHeight;
            set
            {
                // Assigning the same value returns early, so bindings are not notified needlessly.
                // Every settable property here follows this pattern except CurrentSeekbarDate.
                if (_compressionsChartFirstPartHeight == value)
                    return;

                _compressionsChartFirstPartHeight = value;
                OnPropertyChanged(nameof(CompressionsChartFirstPartHeight));
            }
        }

        private double _compressionsChartSecondPartHeight = CompressionsChartSecondPartHeightValueConst;
        public double CompressionsChartSecondPartHeight
        {
            get => _compressionsChartSecondPartHeight;
            set
            {
                if (_compressionsChartSecondPartHeight == value)
                    return;

                _compressionsChartSecondPartHeight = value;
                OnPropertyChanged(nameof(CompressionsChartSecondPartHeight));
            }
        }

        private double _compressionsChartMaskHeight = CompressionsChartMaskHeightValueConst;
        public double CompressionsChartMaskHeight
        {
            get => _compressionsChartMaskHeight;
            set
            {
                if (_compressionsChartMaskHeight == value)
                    return;

                _compressionsChartMaskHeight = value;
                OnPropertyChanged(nameof(CompressionsChartMaskHeight));
            }
        }

        /// <summary>
        /// Height of the compressions band above the upper limit. It stays 0 until the constructor
        /// sets it to second part minus mask (50 − 30 = 20).
        /// </summary>
        private double _compressionsChartLeftHeight;
        public double CompressionsChartLeftHeight
        {
            get => _compressionsChartLeftHeight;
            set
            {
                if (_compressionsChartLeftHeight == value)
                    return;

                _compressionsChartLeftHeight = value;
                OnPropertyChanged(nameof(CompressionsChartLeftHeight));
            }
        }

        /// <summary>
        /// Field initializers read SessionRecordingManager.Selected, so a session must already be
        /// selected before this view model is constructed. The limits are read once, at
        /// construction.
        /// </summary>
        private double _compressionLowerLimit = SessionRecordingManager.Selected.SessionLimitsSettings.CompressionLimits.LowerLimit;
        public double CompressionLowerLimit
        {
            get => _compressionLowerLimit;
            set
            {
                if (_compressionLowerLimit == value)
                    return;

                _compressionLowerLimit = value;
                OnPropertyChanged(nameof(CompressionLowerLimit));
            }
        }

        private double _compressionUpperLimit = SessionRecordingManager.Selected.SessionLimitsSettings.CompressionLimits.UpperLimit;
        public double CompressionUpperLimit
        {
            get => _compressionUpperLimit;
            set
            {
                if (_compressionUpperLimit == value)
                    return;

                _compressionUpperLimit = value;
                OnPropertyChanged(nameof(CompressionUpperLimit));
            }
        }

        /// <summary>
        /// A release depth at or below this value is one of the conditions for a good compression
        /// in IsGoodCompression.
        /// </summary>
        private double _minimumGoodReleaseDepth = SessionRecordingManager.Selected.SessionLimitsSettings.CompressionLimits.MinimumValueForGoodRelease;
        public double MinimumGoodReleaseDepth
        {
            get => _minimumGoodReleaseDepth;
            set
            {
                if (_minimumGoodReleaseDepth == value)
                    return;

                _minimumGoodReleaseDepth = value;
                OnPropertyChanged(nameof(MinimumGoodReleaseDepth));
            }
        }

        private double _compressionMaxValue = CompressionMaxValueConst;
        public double CompressionMaxValue
        {
            get => _compressionMaxValue;
            set
            {
                if (_compressionMaxValue == value)
                    return;

                _compressionMaxValue = value;
                OnPropertyChanged(nameof(CompressionMaxValue));
            }
        }

        private double _compressionMinValue;
        public double CompressionMinValue
        {
            get => _compressionMinValue;
            set
            {
                if (_compressionMinValue == value)
                    return;

                _compressionMinValue = value;
                OnPropertyChanged(nameof(CompressionMinValue));
            }
        }

        /// <summary>
        /// Scaled Y values of the bottom and top edges of the compressions mask, set in
        /// CalculateCompressionsChartTrendingValues.
        /// </summary>
        private double _compressionsChartLowerMaskYValue;
        public double CompressionsChartLowerMaskYValue
        {
            get => _compressionsChartLowerMaskYValue;
            set
            {
                if (_compressionsChartLowerMaskYValue == value)
                    return;

                _compressionsChartLowerMaskYValue = value;
                OnPropertyChanged(nameof(CompressionsChartLowerMaskYValue));
            }
        }

        private double _compressionsChartUpperMaskYValue;
        public double CompressionsChartUpperMaskYValue
        {
            get => _compressionsChartUpperMaskYValue;
            set
            {
                if (_compressionsChartUpperMaskYValue == value)
                    return;

                _compressionsChartUpperMaskYValue = value;
                OnPropertyChanged(nameof(CompressionsChartUpperMaskYValue));
            }
        }

        /// <summary>
        /// Scale factors, in chart units per depth unit, for the bands below, inside and above the
        /// compression limits.
        /// </summary>
        private double _compressionsChartBelowMaskTrendingValue;
        public double CompressionsChartBelowMaskTrendingValue
        {
            get => _compressionsChartBelowMaskTrendingValue;
            set
            {
                if (_compressionsChartBelowMaskTrendingValue == value)
                    return;

                _compressionsChartBelowMaskTrendingValue = value;
                OnPropertyChanged(nameof(CompressionsChartBelowMaskTrendingValue));
            }
        }

        private double _compressionsChartInsideMaskTrendingValue;
        public double CompressionsChartInsideMaskTrendingValue
        {
            get => _compressionsChartInsideMaskTrendingValue;
            set
            {
                if (_compressionsChartInsideMaskTrendingValue == value)
                    return;

                _compressionsChartInsideMaskTrendingValue = value;
                OnPropertyChanged(nameof(CompressionsChartInsideMaskTrendingValue));
            }
        }

        private double _compressionsChartAboveMaskTrendingValue;
        public double CompressionsChartAboveMaskTrendingValue
        {
            get => _compressionsChartAboveMaskTrendingValue;
            set
            {
                if (_compressionsChartAboveMaskTrendingValue == value)
                    return;

                _compressionsChartAboveMaskTrendingValue = value;
                OnPropertyChanged(nameof(CompressionsChartAboveMaskTrendingValue));
            }
        }
        
        /// <summary>
        /// Mask height in the middle of the rate chart; the bands above and below it each get half
        /// of what remains.
        /// </summary>
        private double _rateChartMaskHeight = RateChartMaskHeightValueConst;
        public double RateChartMaskHeight
        {
            get => _rateChartMaskHeight;
            set
            {
                if (_rateChartMaskHeight == value)
                    return;

                _rateChartMaskHeight = value;
                OnPropertyChanged(nameof(RateChartMaskHeight));
            }
        }

        private double _rateChartHeight = RateChartHeightValueConst;
        public double RateChartHeight
        {
            get => _rateChartHeight;
            set
            {
                if (_rateChartHeight == value)
                    return;

                _rateChartHeight = value;
                OnPropertyChanged(nameof(RateChartHeight));
            }
        }
        /// <summary>
        /// Scaled Y values of the rate mask edges; with the default constants they come out at 30
        /// and 70.
        /// </summary>
        private double _rateChartLowerMaskYValue;
        public double RateChartLowerMaskYValue
        {
            get => _rateChartLowerMaskYValue;
            set
            {
                if (_rateChartLowerMaskYValue == value)
                    return;

                _rateChartLowerMaskYValue = value;
                OnPropertyChanged(nameof(RateChartLowerMaskYValue));
            }
        }

        private double _rateChartUpperMaskYValue;
        public double RateChartUpperMaskYValue
        {
            get => _rateChartUpperMaskYValue;
            set
            {
                if (_rateChartUpperMaskYValue == value)
                    return;

                _rateChartUpperMaskYValue = value;
                OnPropertyChanged(nameof(RateChartUpperMaskYValue));
            }
        }

        /// <summary>
        /// Chart units per rate unit in each of the three rate bands; with the default constants
        /// they are 0.3, 2.0 and 0.5.
        /// </summary>
        private double _rateChartBelowMaskTrendingValue;
        public double RateChartBelowMaskTrendingValue
        {
            get => _rateChartBelowMaskTrendingValue;
            set
            {
                if (_rateChartBelowMaskTrendingValue == value)
                    return;

                _rateChartBelowMaskTrendingValue = value;
                OnPropertyChanged(nameof(RateChartBelowMaskTrendingValue));
            }
        }

        private double _rateChartInsideMaskTrendingValue;
        public double RateChartInsideMaskTrendingValue
        {
            get => _rateChartInsideMaskTrendingValue;
            set
            {
                if (_rateChartInsideMaskTrendingValue == value)
                    return;

                _rateChartInsideMaskTrendingValue = value;
                OnPropertyChanged(nameof(RateChartInsideMaskTrendingValue));
            }
        }

        private double _rateChartAboveMaskTrendingValue;
        public double RateChartAboveMaskTrendingValue
        {
            get => _rateChartAboveMaskTrendingValue;
            set
            {
                if (_rateChartAboveMaskTrendingValue == value)
                    return;

                _rateChartAboveMaskTrendingValue = value;
                OnPropertyChanged(nameof(RateChartAboveMaskTrendingValue));
            }
        }

        /// <summary>
        /// Rate limits come from constants, unlike the compression and ventilation limits, which
        /// are read from the session limits settings.
        /// </summary>
        private double _rateLimitLowerValue = RateLimitLowerValueConst;
        public double RateLimitLowerValue
        {
            get => _rateLimitLowerValue;
            set
            {
                if (_rateLimitLowerValue == value)
                    return;

                _rateLimitLowerValue = value;
                OnPropertyChanged(nameof(RateLimitLowerValue));
            }
        }

        private double _rateLimitUpperValue = RateLimitUpperValueConst;
        public double RateLimitUpperValue
        {
            get => _rateLimitUpperValue;
            set
            {
                if (_rateLimitUpperValue == value)
                    return;

                _rateLimitUpperValue = value;
                OnPropertyChanged(nameof(RateLimitUpperValue));
            }
        }

        private double _rateMaxValue = RateMaxValueConst;
        public double RateMaxValue
        {
            get => _rateMaxValue;
            set
            {
                if (_rateMaxValue == value)
                    return;

                _rateMaxValue = value;
                OnPropertyChanged(nameof(RateMaxValue));
            }
        }

        private double _ventilationsChartFirstPartHeight = VentilationsChartFirstPartHeightValueConst;
        public double VentilationsChartFirstPartHeight
        {
            get => _ventilationsChartFirstPartHeight;
            set
            {
                if (_ventilationsChartFirstPartHeight == value)
                    return;

                _ventilationsChartFirstPartHeight = value;
                OnPropertyChanged(nameof(VentilationsChartFirstPartHeight));
            }
        }

        private double _ventilationsChartSecondPartHeight = VentilationsChartSecondPartHeightValueConst;
        public double VentilationsChartSecondPartHeight
        {
            get => _ventilationsChartSecondPartHeight;
            set
            {
                if (_ventilationsChartSecondPartHeight == value)
                    return;

                _ventilationsChartSecondPartHeight = value;
                OnPropertyChanged(nameof(VentilationsChartSecondPartHeight));
            }
        }

        private double _ventilationsChartMaskHeight = VentilationsChartMaskHeightValueConst;
        public double VentilationsChartMaskHeight
        {
            get => _ventilationsChartMaskHeight;
            set
            {
                if (_ventilationsChartMaskHeight == value)
                    return;

                _ventilationsChartMaskHeight = value;
                OnPropertyChanged(nameof(VentilationsChartMaskHeight));
            }
        }

        /// <summary>
        /// Below-mask part of the ventilations chart: 40 plus the 30-high mask gives the 70 of
        /// VentilationsChartSecondPartHeight.
        /// </summary>
        private double _ventilationsChartSecondPartHeightWithoutMask = 40;
        public double VentilationsChartSecondPartHeightWithoutMask
        {
            get => _ventilationsChartSecondPartHeightWithoutMask;
            set
            {
                if (_ventilationsChartSecondPartHeightWithoutMask == value)
                    return;

                _ventilationsChartSecondPartHeightWithoutMask = value;
                OnPropertyChanged(nameof(VentilationsChartSecondPartHeightWithoutMask));
            }
        }

        /// <summary>
        /// Read from the selected session's ventilation limits at construction, like the
        /// compression limits above.
        /// </summary>
        private double _ventilationLowerLimit = SessionRecordingManager.Selected.SessionLimitsSettings.VentilationLimits.LowerLimit;
        public double VentilationLowerLimit
        {
            get => _ventilationLowerLimit;
            set
            {
                if (_ventilationLowerLimit == value)
                    return;

                _ventilationLowerLimit = value;
                OnPropertyChanged(nameof(VentilationLowerLimit));
            }
        }

        private double _ventilationUpperLimit = SessionRecordingManager.Selected.SessionLimitsSettings.VentilationLimits.UpperLimit;
        public double VentilationUpperLimit
        {
            get => _ventilationUpperLimit;
            set
            {
                if (_ventilationUpperLimit == value)
                    return;

                _ventilationUpperLimit = value;
                OnPropertyChanged(nameof(VentilationUpperLimit));
            }
        }

        /// <summary>
        /// Zero until the constructor sets it to the upper limit plus the width of the limit range.
        /// For example, limits 400 and 700 give 1000.
        /// </summary>
        private double _ventilationMaxValue;
        public double VentilationMaxValue
        {
            get => _ventilationMaxValue;
            set
            {
                if (_ventilationMaxValue == value)
                    return;

                _ventilationMaxValue = value;
                OnPropertyChanged(nameof(VentilationMaxValue));
            }
        }

        private double _ventilationsChartLowerMaskYValue;
        public double VentilationsChartLowerMaskYValue
        {
            get => _ventilationsChartLowerMaskYValue;
            set
            {
                if (_ventilationsChartLowerMaskYValue == value)
                    return;

                _ventilationsChartLowerMaskYValue = value;
                OnPropertyChanged(nameof(VentilationsChartLowerMaskYValue));
            }
        }

        private double _ventilationsChartUpperMaskYValue;
        public double VentilationsChartUpperMaskYValue
        {
            get => _ventilationsChartUpperMaskYValue;
            set
            {
                if (_ventilationsChartUpperMaskYValue == value)
                    return;

                _ventilationsChartUpperMaskYValue = value;
                OnPropertyChanged(nameof(VentilationsChartUpperMaskYValue));
            }
        }

        private double _ventilationsChartBelowMaskTrendingValue;
        public double VentilationsChartBelowMaskTrendingValue
        {
            get => _ventilationsChartBelowMaskTrendingValue;
            set
            {
                if (_ventilationsChartBelowMaskTrendingValue == value)
                    return;

                _ventilationsChartBelowMaskTrendingValue = value;
                OnPropertyChanged(nameof(VentilationsChartBelowMaskTrendingValue));
            }
        }

        private double _ventilationsChartInsideMaskTrendingValue;
        public double VentilationsChartInsideMaskTrendingValue
        {
            get => _ventilationsChartInsideMaskTrendingValue;
            set
            {
                if (_ventilationsChartInsideMaskTrendingValue == value)
                    return;

                _ventilationsChartInsideMaskTrendingValue = value;
                OnPropertyChanged(nameof(VentilationsChartInsideMaskTrendingValue));
            }
        }

        private double _ventilationsChartAboveMaskTrendingValue;
        public double VentilationsChartAboveMaskTrendingValue
        {
            get => _ventilationsChartAboveMaskTrendingValue;
            set
            {
                if (_ventilationsChartAboveMaskTrendingValue == value)
                    return;

                _ventilationsChartAboveMaskTrendingValue = value;
                OnPropertyChanged(nameof(VentilationsChartAboveMaskTrendingValue));
            }
        }

        /// <summary>
        /// Combined event list built in the constructor. The hand-position and rate builders walk
        /// it in order.
        /// </summary>
        private List<IEvent> _cprEvents;
        public List<IEvent> CprEvents
        {
            get => _cprEvents;
            set
            {
                // List<T> does not override Equals, so this compares references: any new list
                // notifies, even one with the same contents.
                if (Equals(_cprEvents, value))
                    return;

                _cprEvents = value;
                OnPropertyChanged(nameof(CprEvents));
            }
        }

        private SessionModel _sessionData;
        public SessionModel SessionData
        {
            get => _sessionData;
            set
            {
                if (Equals(_sessionData, value))
                    return;

                _sessionData = value;
                OnPropertyChanged(nameof(SessionData));
            }
        }

        /// <summary>
        /// Holds the UTC instant of the first event, that is, the session start plus the gap to the
        /// first event. ConvertMsToDateTime adds event millisecond offsets to this value.
        /// </summary>
        private DateTime _sessionStartTime;
        public DateTime SessionStartTime
        {
            get => _sessionStartTime;
            set
            {
                if (Equals(_sessionStartTime, value))
                    return;

                _sessionStartTime = value;
                OnPropertyChanged(nameof(SessionStartTime));
            }
        }

        private DebriefTab _selectedItem;
        public DebriefTab SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value)
                    return;

                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Flipped by OverlayTappedCommand; the constructor starts it at false.
        /// </summary>
        private bool _isOverlayVisible;
        public bool IsOverlayVisible
        {
            get => _isOverlayVisible;
            set
            {
                if (_isOverlayVisible == value)
                    return;

                _isOverlayVisible = value;
                OnPropertyChanged(nameof(IsOverlayVisible));
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value)
                    return;

                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }
        
        /// <summary>
        /// Both commands are created once in the constructor and bound by the view.
        /// </summary>
        public ICommand SelectItemCommand { get; }
        public ICommand OverlayTappedCommand { get; }

        private int _totalDuration;
        public int TotalDuration
        {
            get => _totalDuration;
            set
            {
                if (_totalDuration == value)
                    return;

                _totalDuration = value;
                OnPropertyChanged(nameof(TotalDuration));
            }
        }

        private IEnumerable<CycleModel> _initialAssessmentData;
        public IEnumerable<CycleModel> InitialAssessmentData
        {
            get => _initialAssessmentData;
            set
            {
                if (Equals(_initialAssessmentData, value))
                    return;

                _initialAssessmentData = value;
                OnPropertyChanged(nameof(InitialAssessmentData));
            }
        }

        private IEnumerable<CycleModel> _ccfData;
        public IEnumerable<CycleModel> CCFData
        {
            get => _ccfData;
            set
            {
                if (Equals(_ccfData, value))
                    return;

                _ccfData = value;
                OnPropertyChanged(nameof(CCFData));
            }
        }

        private IEnumerable<CycleModel> _compressionData;
        public IEnumerable<CycleModel> CompressionData
        {
            get => _compressionData;
            set
            {
                if (Equals(_compressionData, value))
                    return;

                _compressionData = value;
                OnPropertyChanged(nameof(CompressionData));
            }
        }

        private IEnumerable<CycleModel> _ventilationData;
        public IEnumerable<CycleModel> VentilationData
        {
            get => _ventilationData;
            set
            {
                if (Equals(_ventilationData, value))
                    return;

                _ventilationData = value;
                OnPropertyChanged(nameof(VentilationData));
            }
        }

        private IEnumerable<BookmarkModel> _bookmarks;
        public IEnumerable<BookmarkModel> Bookmarks
        {
            get => _bookmarks;
            set
            {
                if (Equals(_bookmarks, value))
                    return;

                _bookmarks = value;
                OnPropertyChanged(nameof(Bookmarks));
            }
        }

        /// <summary>
        /// Pauses computed from CprEvents. Those of 1 s or longer become pause-axis areas; shorter
        /// ones become flat paths in the compressions chart.
        /// </summary>
        private List<ITransition> _pauses;
        public List<ITransition> Pauses
        {
            get => _pauses;
            set
            {
                if (Equals(_pauses, value))
                    return;

                _pauses = value;
                OnPropertyChanged(nameof(Pauses));
            }
        }
        /// <summary>
        /// Areas on the pause axis, one per pause of at least 1 s, with shock pauses tagged.
        /// </summary>
        private IAxisData _pausesAxisData;
        public IAxisData PausesAxisData
        {
            get => _pausesAxisData;
            set
            {
                if (Equals(_pausesAxisData, value))
                    return;

                _pausesAxisData = value;
                OnPropertyChanged(nameof(PausesAxisData));
            }
        }

        private IChartData _compressionsChartData;
        public IChartData CompressionsChartData
        {
            get => _compressionsChartData;
            set
            {
                if (Equals(_compressionsChartData, value))
                    return;

                _compressionsChartData = value;
                OnPropertyChanged(nameof(CompressionsChartData));
            }
        }

        /// <summary>
        /// Alternating good and bad hand-position areas covering each run of compressions.
        /// </summary>
        private IAxisData _handPositionAxisData;
        public IAxisData HandPositionAxisData
        {
            get => _handPositionAxisData;
            set
            {
                if (Equals(_handPositionAxisData, value))
                    return;

                _handPositionAxisData = value;
                OnPropertyChanged(nameof(HandPositionAxisData));
            }
        }

        private IChartData _rateChartData;
        public IChartData RateChartData
        {
            get => _rateChartData;
            set
            {
                if (Equals(_rateChartData, value))
                    return;

                _rateChartData = value;
                OnPropertyChanged(nameof(RateChartData));
            }
        }

        private IChartData _ventilationsChartData;
        public IChartData VentilationsChartData
        {
            get => _ventilationsChartData;
            set
            {
                if (Equals(_ventilationsChartData, value))
                    return;

                _ventilationsChartData = value;
                OnPropertyChanged(nameof(VentilationsChartData));
            }
        }


        private DateTime _videoStartDate;
        public DateTime VideoStartDate
        {
            get => _videoStartDate;
            set
            {
                if (Equals(_videoStartDate, value))
                    return;

                _videoStartDate = value;
                OnPropertyChanged(nameof(VideoStartDate));
            }
        }

        private DateTime _videoEndDate;
        public DateTime VideoEndDate
        {
            get => _videoEndDate;
            set
            {
                if (Equals(_videoEndDate, value))
                    return;

                _videoEndDate = value;
                OnPropertyChanged(nameof(VideoEndDate));
            }
        }

        private DateTime _currentSeekbarDate;
        public DateTime CurrentSeekbarDate
        {
            get => _currentSeekbarDate;
            set
            {
                // This setter has no same-value guard, so every assignment notifies, even when the
                // date is unchanged.
                _currentSeekbarDate = value;
                OnPropertyChanged(nameof(CurrentSeekbarDate));
            }
        }
        
        /// <summary>
        /// Order matters. SessionData must be set before the events and start time are derived from
        /// it. The left height and VentilationMaxValue must be set before InitializeChartsData
        /// computes the trending values that divide by them.
        /// </summary>
        public SummaryVideoReviewViewModel()
        {
            SelectItemCommand = new Command(OnSelectItem);
            OverlayTappedCommand = new Command(OnOverlayTapped);

            IsOverlayVisible = false;
            // Restores the last selected tab from MenuManager; a stored CleanScreen is replaced by
            // InitialAssessment.
            SelectedItem = (DebriefTab)MenuManager.Current.CurrentDebriefTab;
            if (SelectedItem == DebriefTab.CleanScreen)
            {
                SelectedItem = DebriefTab.InitialAssessment;
            }

            SessionData = SessionRecordingManager.Selected.CurrentSessionData;

            // Merges the four event sources into one IEvent list. ToList materialises it, so later
            // passes enumerate the same stored list.
            CprEvents = DataIngestion
                .Default
                .GetListOfEventsFromCprEvents(SessionData.CompressionData,
                    SessionData.VentilationData,
                    SessionData.InactivityData,
                    SessionData.ShockData).ToList();
            // Converts to UTC and shifts to the first event. For example, with a session start S
            // and a first event 7 s later this gives S + 7 s, and an offset of 1500 ms then maps
            // to S + 8.5 s.
            SessionStartTime = SessionData.SessionStartTime.UtcDateTime +
                               (SessionData.FirstEventStartTime - SessionData.SessionStartTime);

            // 50 − 30 = 20, the band above the upper limit used by the compressions scale.
            CompressionsChartLeftHeight = CompressionsChartSecondPartHeight - CompressionsChartMaskHeight;
            // The upper end of the ventilation scale adds the limit range again above the upper
            // limit. Limits 400 and 700 give 700 + 300 = 1000, so 700–1000 fills the band above
            // the mask.
            VentilationMaxValue = (VentilationUpperLimit - VentilationLowerLimit) + VentilationUpperLimit;

            //get pauses
            Pauses = SessionCalculations.Default.GetAllPauses(CprEvents, false);
            Bookmarks = SessionRecordingManager.Selected.CurrentSessionData.Bookmarks;

            InitializeChartsData();
        }

        /// <summary>
        /// Trending values come first, so band factors and mask edges are final before any chart
        /// content is built. The remaining builders read only Pauses, CprEvents and SessionData,
        /// and each one replaces its own data object.
        /// </summary>
        private void InitializeChartsData()
        {
            CalculateTrendingValues();
            InitializePausesAxisData();
            InitializeCompressionsChartData();
            InitializeHandPositionAxisData();
            InitializeRateChartData();
            InitializeVentilationsChartData();
        }

        /// <summary>
        /// obj.ToString() must be a DebriefTab member name or a number, both of which Enum.TryParse
        /// accepts; anything else is ignored. A null obj throws before parsing.
        /// </summary>
        private void OnSelectItem(object obj)
        {
            if (!Enum.TryParse(obj.ToString(), out DebriefTab selectedItem))
                return;

            SelectedItem = selectedItem;
            // Stored back in MenuManager, so the next instance's constructor reopens this tab.
            MenuManager.Current.CurrentDebriefTab = (int)SelectedItem;
            AnalyticProvider.TrackEvent(nameof(SummaryVideoReviewViewModel),
                Zalrevel.Events.Models.Enums.InteractionType.Click,
                selectedItem.ToString(),
                Zalrevel.Events.Models.Enums.EventType.UserInteraction
            );
        }

        private void OnOverlayTapped()
        {
            IsOverlayVisible = !IsOverlayVisible;
        }

        private void CalculateTrendingValues()
        {
            CalculateCompressionsChartTrendingValues();
            CalculateRateChartTrendingValues();
            CalculateVentilationsChartTrendingValues();
        }

        /// <summary>
        /// Maps compression depth piecewise onto 100 units: the 80, 30 and 20 band heights sum to
        /// 130 and are scaled by 100/130 ≈ 0.769. With limits 50 and 60, the below factor is 80/50
        /// × 0.769 ≈ 1.231, inside is 30/10 × 0.769 ≈ 2.308, and above is 20/(70 − 60) × 0.769 ≈
        /// 1.538. The mask then spans Y 61.5 to 84.6, and depth 70 reaches 100. A zero lower limit
        /// or equal limits give Infinity or NaN factors, not an exception.
        /// </summary>
        private void CalculateCompressionsChartTrendingValues()
        {
            var mainViewHeight = RateLimitLowerValueConst / (CompressionsChartSecondPartHeight + CompressionsChartFirstPartHeight);
            CompressionsChartBelowMaskTrendingValue = (CompressionsChartFirstPartHeight / CompressionLowerLimit) * mainViewHeight;
            CompressionsChartInsideMaskTrendingValue = (CompressionsChartMaskHeight / (CompressionUpperLimit - CompressionLowerLimit)) * mainViewHeight;
            CompressionsChartAboveMaskTrendingValue = (CompressionsChartLeftHeight / (CompressionMaxValue - CompressionUpperLimit)) * mainViewHeight;

            // The bottom mask edge is the top of the below-limit band, and the top edge adds the
            // scaled width of the limit range.
            CompressionsChartLowerMaskYValue = (CompressionLowerLimit) * CompressionsChartBelowMaskTrendingValue;
            CompressionsChartUpperMaskYValue = CompressionsChartLowerMaskYValue + ((CompressionUpperLimit - CompressionLowerLimit) * CompressionsChartInsideMaskTrendingValue);
        }

        /// <summary>
        /// Same piecewise scheme for rate, using 100/75 ≈ 1.333 as the factor. With the constants,
        /// 0–100 maps to Y 0–30 (factor 0.3), 100–120 to 30–70 (2.0), and 120–180 to 70–100 (0.5).
        /// </summary>
        private void CalculateRateChartTrendingValues()
        {
            var mainViewHeight = RateLimitLowerValueConst / RateChartHeight;
            // Mask centred in the chart: (75 − 30) / 2 = 22.5 for each band outside it.
            var rateChartUpperHeight = (RateChartHeight / 2) - (RateChartMaskHeight / 2);
            var rateChartLowerHeight = rateChartUpperHeight;

            RateChartBelowMaskTrendingValue = (rateChartUpperHeight / RateLimitLowerValue) * mainViewHeight;
            RateChartInsideMaskTrendingValue = (RateChartMaskHeight / (RateLimitUpperValue - RateLimitLowerValue)) * mainViewHeight;
            RateChartAboveMaskTrendingValue = (rateChartLowerHeight / (RateMaxValue - RateLimitUpperValue)) * mainViewHeight;

            RateChartLowerMaskYValue = (RateLimitLowerValue) * RateChartBelowMaskTrendingValue;
            RateChartUpperMaskYValue = RateChartLowerMaskYValue + ((RateLimitUpperValue - RateLimitLowerValue) * RateChartInsideMaskTrendingValue);
        }

        /// <summary>
        /// Ventilation scale: the bands of 40, 30 and 20 sum to 90 and are scaled by 100/90 ≈
        /// 1.111. With limits 400 and 700 (max 1000), the below factor is 40/400 × 1.111 ≈ 0.111,
        /// inside is 30/300 × 1.111 ≈ 0.111, and above is 20/300 × 1.111 ≈ 0.074. The mask then
        /// spans Y 44.4 to 77.8, and volume 1000 reaches 100.
        /// </summary>
        private void CalculateVentilationsChartTrendingValues()
        {
            var mainViewHeight = RateLimitLowerValueConst / (VentilationsChartSecondPartHeight + VentilationsChartFirstPartHeight);
            VentilationsChartBelowMaskTrendingValue = (VentilationsChartSecondPartHeightWithoutMask / VentilationLowerLimit) * mainViewHeight;
            VentilationsChartInsideMaskTrendingValue = (VentilationsChartMaskHeight / (VentilationUpperLimit - VentilationLowerLimit)) * mainViewHeight;
            VentilationsChartAboveMaskTrendingValue = (VentilationsChartFirstPartHeight / (VentilationMaxValue - VentilationUpperLimit)) * mainViewHeight;

            VentilationsChartLowerMaskYValue = (VentilationLowerLimit) * VentilationsChartBelowMaskTrendingValue;
            VentilationsChartUpperMaskYValue = VentilationsChartLowerMaskYValue + ((VentilationUpperLimit - VentilationLowerLimit) * VentilationsChartInsideMaskTrendingValue);
        }

        /// <summary>
        /// Builds one area for each pause of at least 1 s, then tags the area that contains each
        /// shock's start.
        /// </summary>
        private void InitializePausesAxisData()
        {
            PausesAxisData = new AxisData();

            // Pause offsets become absolute times on the session axis. Pauses under 1 s are
            // dropped here and drawn instead as flat paths in InitializeCompressionsChartData.
            var axisAreas = Pauses
                .Select(x => new PauseAreaModel(SessionStartTime.AddMilliseconds(x.StartTransitionTimeStamp),
                    SessionStartTime.AddMilliseconds(x.StartTransitionTimeStamp + x.TransitionDuration),
                    IsGoodPause(x),
                    shockTime: new DateTime()))
                .Where(p => p.DurationInSec >= 1)
                .ToList<IAxisArea>();

            //filter the shocks pauses 
            foreach (var shock in SessionData.ShockData)
            {
                // Both bounds are inclusive. A shock outside every kept pause is ignored. If two
                // shocks fall in the same pause, the later one in ShockData overwrites ShockTime
                // and CalculateShockPauses runs again.
                var shockedPause = axisAreas.Where(p => ConvertMsToDateTime(shock.StartTime) >= p.From &&
                                                            ConvertMsToDateTime(shock.StartTime) <= p.To).FirstOrDefault() as PauseAreaModel;

                if (shockedPause != null)
                {
                    shockedPause.IsShockPause = true;
                    shockedPause.ShockTime = ConvertMsToDateTime(shock.StartTime);
                    shockedPause.CalculateShockPauses();
                }
            }


            // The list holds the same objects that the shock loop just changed, so the tags are
            // part of the published areas.
            PausesAxisData.Areas = axisAreas;
        }

        private bool IsGoodPause(ITransition pause)
        {
            // Strictly below the threshold, so a pause lasting exactly
            // CprConstants.BadPauseTresholdMs counts as bad.
            return pause.TransitionDuration < CprConstants.BadPauseTresholdMs;
        }

        /// <summary>
        /// Composes the compressions chart: an initial-assessment area, one three-point path per
        /// compression, flat paths across short pauses, and a point at each shock.
        /// </summary>
        private void InitializeCompressionsChartData()
        {
            CompressionsChartData = new ChartData();

            var compressionEvents = SessionData.CompressionData;
            var paths = new List<CompressionPathModel>();
            CompressionEventModel previousCompression = null;

            // The gap is rounded to whole seconds before the comparison, so a gap 0.4 s over the
            // threshold still rounds down and counts as good.
            var isGoodInitialTime = Math.Round((SessionData.FirstEventStartTime - SessionData.SessionStartTime).TotalSeconds) <=
                               CprConstants.BadInitialTimeTresholdInSec;
            // Spans from the recorded session start to the first event and uses the original
            // times, not the shifted SessionStartTime.
            var initialAssessmentAreaData = new InitialAssessmentArea(SessionData.SessionStartTime.UtcDateTime, SessionData.FirstEventStartTime.UtcDateTime, isGoodInitialTime);
            CompressionsChartData.Areas.Add(initialAssessmentAreaData);

            // Only one compression per StartTime gets a path; further entries with the same start
            // are skipped.
            foreach (var compressionEvent in compressionEvents.DistinctBy(x => x.StartTime))
            {
                var path = new CompressionPathModel(true);
                // Each path starts at the previous compression's release depth (0 for the first
                // one), peaks at this compression's maximum depth and ends at its release depth.
                // The start and end points are raised by 2 after scaling. previousCompression is
                // not reset at pauses, so the first compression after a pause starts from the last
                // release before it.
                path.SafeAdd(new ChartPoint(ConvertMsToDateTime(compressionEvent.StartTime), GetCompressionsChartScaledValue(previousCompression?.ReleaseDepth ?? 0d)+2));
                path.SafeAdd(new ChartPoint(ConvertMsToDateTime(compressionEvent.TimeToPeak + compressionEvent.StartTime), GetCompressionsChartScaledValue(compressionEvent.MaxCompressionDepth)));
                path.SafeAdd(new ChartPoint(ConvertMsToDateTime(compressionEvent.TimeToStop + compressionEvent.StartTime), GetCompressionsChartScaledValue(compressionEvent.ReleaseDepth) + 2));
                // Decided on raw depths, not scaled ones; see IsGoodCompression.
                path.IsGood = IsGoodCompression(compressionEvent);

                previousCompression = compressionEvent;
                paths.Add(path);
            }

            // Pauses under 1 s, which the pause axis drops, become flat paths at Y 2 and are
            // always marked good.
            const double middleYValue = 2;
            var pauseEvents = Pauses.Select(x =>
                    new PauseAreaModel(SessionStartTime.AddMilliseconds(x.StartTransitionTimeStamp),
                        SessionStartTime.AddMilliseconds(x.StartTransitionTimeStamp + x.TransitionDuration),
                        IsGoodPause(x),
                        shockTime: new DateTime()))
                .Where(p => p.DurationInSec < 1)
                .DistinctBy(p => p.From);

            // Fixes hand indicator at start and end of pauses
            foreach (var pauseEvent in pauseEvents.DistinctBy(p => p.From))
            {
                var path = new CompressionPathModel(true);
                path.SafeAdd(new ChartPoint(pauseEvent.From, middleYValue));
                path.SafeAdd(new ChartPoint(pauseEvent.To, middleYValue));

                path.IsGood = true;
                paths.Add(path);
            }

            // Draws points in the end of the shock lines
            foreach (var shockEvent in SessionData.ShockData.DistinctBy(s => s.StartTime))
            {
                // Y 0 places each shock point at the bottom of the scaled range.
                var point = new ChartPoint(ConvertMsToDateTime(shockEvent.StartTime), 0);
                CompressionsChartData.Points.Add(point);
            }

            // Compression paths come first in the list, followed by the short-pause paths.
            CompressionsChartData.Paths = paths.ToList<IChartPath>();
        }

        /// <summary>
        /// All three conditions must hold. With limits 50 and 60, a peak of 65 is good only when
        /// too-deep checking is disabled. A peak of 45 is always bad, and so is a release above
        /// MinimumGoodReleaseDepth.
        /// </summary>
        private bool IsGoodCompression(CompressionEventModel compression)
        {
            return compression.ReleaseDepth <= MinimumGoodReleaseDepth &&
                   compression.MaxCompressionDepth >= CompressionLowerLimit &&
                   (compression.MaxCompressionDepth <= CompressionUpperLimit ||
                   !SessionRecordingManager.Selected.SessionLimitsSettings.IsTooDeepCompressionsEnabled);
        }

        /// <summary>
        /// Walks the events and emits an area each time the hand-position flag changes within a
        /// compression run, or when a run ends. For example, compressions good, good, bad, then a
        /// ventilation, then bad give three areas: first start to second end (good), second end to
        /// third end (bad), and fourth start to fourth end (bad).
        /// </summary>
        private void InitializeHandPositionAxisData()
        {
            HandPositionAxisData = new AxisData();

            // Leading non-compression events are skipped, so the walk starts at the first
            // compression. With no compressions the list is empty, FirstOrDefault below returns
            // null and the method exits.
            var cprEvents = CprEvents
                .SkipWhile(x => x.EventType != EventType.Compression)
                .DistinctBy(x => x.EventStartTime)
                .ToList();

            if (cprEvents == null)
                return;

            // previousEvent starts as the first item, so the first pass compares it with itself
            // and adds nothing.
            var previousEvent = cprEvents.FirstOrDefault();
            if (previousEvent == null)
                return;

            var isPreviousGood = previousEvent.GoodHandPosition;
            var startTime = ConvertMsToDateTime(previousEvent.EventStartTime);
            DateTime endTime;

            foreach (var currentEvent in cprEvents)
            {
                //put the start 
                if (previousEvent.EventType != EventType.Compression)
                {
                    // After a non-compression event, the next compression opens a new area at its
                    // own start and with its own flag.
                    if (currentEvent.EventType == EventType.Compression)
                    {
                        isPreviousGood = currentEvent.GoodHandPosition;
                        startTime = ConvertMsToDateTime(currentEvent.EventStartTime);
                    }

                    previousEvent = currentEvent;
                    continue;
                }

                if (currentEvent.EventType == EventType.Compression)
                {
                    // A flip closes the current area at the previous compression's end and opens
                    // the next one there, so adjacent areas share a boundary.
                    if (currentEvent.GoodHandPosition != isPreviousGood)
                    {
                        endTime = ConvertMsToDateTime(previousEvent.EventEndTime);
                        var axisArea = new HandPositionAreaModel(startTime, endTime, previousEvent.GoodHandPosition);
                        HandPositionAxisData.Areas.Add(axisArea);

                        startTime = endTime;

                        isPreviousGood = !isPreviousGood;
                    }
                }
                else
                {
                    // A non-compression event ends the run at the previous compression's end.
                    // startTime is left as it is until the next compression resets it.
                    endTime = ConvertMsToDateTime(previousEvent.EventEndTime);
                    var axisArea = new HandPositionAreaModel(startTime, endTime, previousEvent.GoodHandPosition);
                    HandPositionAxisData.Areas.Add(axisArea);
                }
                previousEvent = currentEvent;
            }

            // Fixes hand position area not extending to last compression
            if (cprEvents.LastOrDefault().EventType == EventType.Compression)
            {
                // Runs only when the list ends on a compression; otherwise the last run was
                // already closed by the event that followed it.
                endTime = ConvertMsToDateTime(previousEvent.EventEndTime);
                var axisArea = new HandPositionAreaModel(startTime, endTime, previousEvent.GoodHandPosition);
                HandPositionAxisData.Areas.Add(axisArea);
            }
        }

        /// <summary>
        /// One path per run of compressions, with a point at each compression's start at its scaled
        /// rate. For example, rates 110 and 115, then a ventilation, then 100 give two paths: the
        /// first has points at both starts and one at the second compression's end (115), and the
        /// second holds only the last start.
        /// </summary>
        private void InitializeRateChartData()
        {
            RateChartData = new ChartData();

            var cprEvents = CprEvents
                .SkipWhile(x => x.EventType != EventType.Compression)
                .DistinctBy(x => x.EventStartTime)
                .ToList();

            var previousEvent = cprEvents.FirstOrDefault();
            if (previousEvent == null)
                return;

            var currentPath = new RatePathModel(false);
            var paths = new List<RatePathModel>();

            foreach (var currentEvent in cprEvents)
            {
                //put the start 
                if (previousEvent.EventType != EventType.Compression)
                {
                    if (currentEvent.EventType == EventType.Compression)
                    {
                        // A new path starts only when a compression follows a non-compression
                        // event; consecutive non-compression events are skipped.
                        currentPath = new RatePathModel(false);
                    }
                    else
                    {
                        previousEvent = currentEvent;
                        continue;
                    }
                }

                if (currentEvent.EventType == EventType.Compression)
                {
                    currentPath.Add(new ChartPoint(ConvertMsToDateTime(currentEvent.EventStartTime), GetRateChartScaledValue(currentEvent.Rate)));
                }
                else
                {
                    // Closing point: the previous compression's end time, at that compression's
                    // rate.
                    currentPath.Add(new ChartPoint(ConvertMsToDateTime(previousEvent.EventEndTime), GetRateChartScaledValue(previousEvent.Rate)));
                    paths.Add(currentPath);
                }
                previousEvent = currentEvent;
            }

            // The final run gets no closing point at the last compression's end, unlike runs
            // closed by a non-compression event.
            if (cprEvents.LastOrDefault().EventType == EventType.Compression)
            {
                paths.Add(currentPath);
            }

            RateChartData.Paths = paths.ToList<IChartPath>();
        }

        /// <summary>
        /// One point per ventilation at its start time, placed by scaled peak volume. There is no
        /// de-duplication, unlike the compression and event passes.
        /// </summary>
        private void InitializeVentilationsChartData()
        {
            VentilationsChartData = new ChartData();
            var chartValues = SessionData.VentilationData;

            var points = new List<VentilationPointModel>();
            foreach (var value in chartValues)
            {
                var point = new VentilationPointModel(ConvertMsToDateTime(value.StartTime), GetVentilationsChartScaledValue(value.PeakVolume), IsGoodVentilation(value.PeakVolume));
                points.Add(point);
            }
            VentilationsChartData.Points = points.ToList<IChartPoint>();
        }

        private bool IsGoodVentilation(double value)
        {
            // Both limits are inclusive, and the raw peak volume is compared, not the scaled one.
            return value <= VentilationUpperLimit && value >= VentilationLowerLimit;
        }

        /// <summary>
        /// Millisecond offsets are relative to SessionStartTime, the first event's instant, so a
        /// negative offset falls before it.
        /// </summary>
        private DateTime ConvertMsToDateTime(long value) => SessionStartTime.AddMilliseconds(value);
    }
}
