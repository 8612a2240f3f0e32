 /*
  * Holds the state of one loaded session for a bindable UI: its identifier, HLS and HTTP video
  * URLs for the full and highlights videos, preview and image sources, scores, date and text
  * fields, and status flags. Every setter compares the incoming value with the stored one and
  * returns early when they match, so PropertyChanged fires only on a real change. Otherwise the
  * setter stores the value and raises the event through RaisePropertyChanged. IsPassed is computed
  * from CprScore and FlowFraction and has no backing field, so those two setters also raise its
  * notification.
  */
 using System;
 using System.ComponentModel;


 using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;

 using TeamReporter.App.Shared.Constants;
 using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;

 namespace TeamReporter.App.Shared.Models.SessionFeedModule
 {
      /// <summary>
      /// Setters run no validation and know nothing about one another, so callers must keep related
      /// fields consistent themselves.
      /// </summary>
      public class LoadedSessionModel : INotifyPropertyChanged
      {
           private string _sessionId;
           public string SessionId
           {
                get { return _sessionId; }
                set
                {
                     // Ordinal comparison is case-sensitive: "abc" to "ABC" counts as a change and
                     // raises the event. Null to null is equal and stays silent, while null to ""
                     // differs and raises.
                     if (string.Equals(_sessionId, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _sessionId = value;
                     this.RaisePropertyChanged(nameof(SessionId));
                }
           }

           private bool _isLoading;
           public bool IsLoading
           {
                get { return _isLoading; }
                set
                {
                     // With bool and other value-type properties, a plain equality check
                     // suppresses redundant notifications when the same flag is set repeatedly.
                     if (_isLoading == value)
                     {
                          return;
                     }

                     _isLoading = value;
                     this.RaisePropertyChanged(nameof(IsLoading));
                }
           }

           private string _videoHlsUrl;
           public string VideoHlsUrl
           {
                get { return _videoHlsUrl; }
                set
                {
                     if (string.Equals(_videoHlsUrl, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _videoHlsUrl = value;
                     this.RaisePropertyChanged(nameof(VideoHlsUrl));
                }
           }

           private string _highlightsVideoHlsUrl;
           public string HighlightsVideoHlsUrl
           {
                get { return _highlightsVideoHlsUrl; }
                set
                {
                     if (string.Equals(_highlightsVideoHlsUrl, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _highlightsVideoHlsUrl = value;
                     this.RaisePropertyChanged(nameof(HighlightsVideoHlsUrl));
                }
           }

           private string _previewImageSource;
           public string PreviewImageSource
           {
                get { return _previewImageSource; }
                set
                {
                     if (string.Equals(_previewImageSource, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _previewImageSource = value;
                     this.RaisePropertyChanged(nameof(PreviewImageSource));
                }
           }

           /// <summary>
           /// Typed as object, so any image representation can be stored here.
           /// </summary>
           private object _imageSource;
           public object ImageSource
           {
                get { return _imageSource; }
                set
                {
                     // The static object.Equals handles null on either side and otherwise uses the
                     // stored value's own Equals. Two distinct instances that report themselves
                     // equal therefore raise no notification, even though the reference is not
                     // replaced.
                     if (Equals(_imageSource, value))
                     {
                          return;
                     }

                     _imageSource = value;
                     this.RaisePropertyChanged(nameof(ImageSource));
                }
           }

           private PerformanceLevel _performanceLevel;
           public PerformanceLevel PerformanceLevel
           {
                get { return _performanceLevel; }
                set
                {
                     // Enum values are compared by their underlying number, so only a different
                     // member raises the event.
                     if (_performanceLevel == value)
                     {
                          return;
                     }

                     _performanceLevel = value;
                     this.RaisePropertyChanged(nameof(PerformanceLevel));
                }
           }

           /// <summary>
           /// No range check is applied, so negative or very large scores are stored as given and
           /// judged only by the comparisons in IsPassed.
           /// </summary>
           private int _cprScore;
           public int CprScore
           {
                get { return _cprScore; }
                set
                {
                     if (_cprScore == value)
                     {
                          return;
                     }

                     _cprScore = value;
                     // The field is assigned before either notification, so a listener reacting to
                     // IsPassed already reads the new score. IsPassed is raised on every score
                     // change, even when its result stays the same.
                     this.RaisePropertyChanged(nameof(IsPassed));
                     this.RaisePropertyChanged(nameof(CprScore));
                }
           }

           private int _flowFraction;
           public int FlowFraction
           {
                get { return _flowFraction; }
                set
                {
                     if (_flowFraction == value)
                     {
                          return;
                     }

                     _flowFraction = value;
                     // This mirrors the CprScore setter: IsPassed depends on both values, so
                     // changing either one must announce it, or bound views would keep a stale
                     // pass state.
                     this.RaisePropertyChanged(nameof(IsPassed));
                     this.RaisePropertyChanged(nameof(FlowFraction));
                }
           }

           /// <summary>
           /// The JSON text is stored and compared as a raw string and is not parsed here. Ordinal
           /// comparison of a long payload walks its characters until the first difference.
           /// </summary>
           private string _sessionDataJson;
           public string SessionDataJson
           {
                get { return _sessionDataJson; }
                set
                {
                     if (string.Equals(_sessionDataJson, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _sessionDataJson = value;
                     this.RaisePropertyChanged(nameof(SessionDataJson));
                }
           }

           private string _notes;
           public string Notes
           {
                get { return _notes; }
                set
                {
                     if (string.Equals(_notes, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _notes = value;
                     this.RaisePropertyChanged(nameof(Notes));
                }
           }

           /// <summary>
           /// Duration and DateString are preformatted text. Nothing in this class derives them
           /// from Date or refreshes them when Date changes.
           /// </summary>
           private string _duration;
           public string Duration
           {
                get { return _duration; }
                set
                {
                     if (string.Equals(_duration, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _duration = value;
                     this.RaisePropertyChanged(nameof(Duration));
                }
           }

           private string _dateString;
           public string DateString
           {
                get { return _dateString; }
                set
                {
                     if (string.Equals(_dateString, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _dateString = value;
                     this.RaisePropertyChanged(nameof(DateString));
                }
           }

           private DateTime? _date;
           public DateTime? Date
           {
                get { return _date; }
                set
                {
                     // Equals on a boxed DateTime? treats null and null as equal and null versus a
                     // value as different. DateTime equality compares ticks and ignores Kind, so
                     // changing only the Kind raises no event.
                     if (Equals(_date, value))
                     {
                          return;
                     }

                     _date = value;
                     this.RaisePropertyChanged(nameof(Date));
                }
           }

           private string _videoHttpUrl;
           public string VideoHttpUrl
           {
                get { return _videoHttpUrl; }
                set
                {
                     if (string.Equals(_videoHttpUrl, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _videoHttpUrl = value;
                     this.RaisePropertyChanged(nameof(VideoHttpUrl));
                }
           }

           private string _highlightsVideoHttpUrl;
           public string HighlightsVideoHttpUrl
           {
                get { return _highlightsVideoHttpUrl; }
                set
                {
                     if (string.Equals(_highlightsVideoHttpUrl, value, StringComparison.Ordinal))
                     {
                          return;
                     }

                     _highlightsVideoHttpUrl = value;
                     this.RaisePropertyChanged(nameof(HighlightsVideoHttpUrl));
                }
           }

           /// <summary>
           /// Failed, IsLoading and IsProccessing are independent flags. Nothing here stops two of
           /// them from being true at the same time.
           /// </summary>
           private bool _failed;
           public bool Failed
           {
                get { return _failed; }
                set
                {
                     if (_failed == value)
                     {
                          return;
                     }

                     _failed = value;
                     this.RaisePropertyChanged(nameof(Failed));
                }
           }

           private bool _isProccessing;
           public bool IsProccessing
           {
                get { return _isProccessing; }
                set
                {
                     if (_isProccessing == value)
                     {
                          return;
                     }

                     _isProccessing = value;
                     this.RaisePropertyChanged(nameof(IsProccessing));
                }
           }

           private SessionType _sessionType;
           public SessionType SessionType
           {
                get { return _sessionType; }
                set
                {
                     if (_sessionType == value)
                     {
                          return;
                     }

                     _sessionType = value;
                     this.RaisePropertyChanged(nameof(SessionType));
                }
           }

           /// <summary>
           /// Both thresholds are inclusive, and both must be met. A score exactly equal to
           /// CprScorePassValue passes on that criterion, but it still fails overall if
           /// FlowFraction is below CcfScorePassValue.
           /// </summary>
           public bool IsPassed => this.FlowFraction >= CprConstants.CcfScorePassValue &&
                                   this.CprScore >= CprConstants.CprScorePassValue;

           /// <summary>
           /// The event stays null until a subscriber is attached. Handlers run synchronously on
           /// whichever thread calls a setter.
           /// </summary>
           public event PropertyChangedEventHandler PropertyChanged;

           protected void RaisePropertyChanged(string propertyName)
           {
                // The null-conditional invoke reads the delegate once, so the call does not throw
                // when there are no subscribers. A new event-args object is created for each
                // notification.
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
           }
      }
 }
