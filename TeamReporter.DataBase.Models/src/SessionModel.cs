using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Realms;

namespace TeamReporter.DataBase.Models
{
    /// <summary>
    /// A recorded session; the event lists are get-only, so callers add to them rather than replace
    /// them.
    /// </summary>
    public class SessionModel
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Get-only lists still deserialize because Newtonsoft.Json fills existing collections.
        /// </summary>
        public IList<CompressionEventModel> CompressionData { get; } = new List<CompressionEventModel>();
        public IList<VentilationEventModel> VentilationData { get; } = new List<VentilationEventModel>();
        public IList<ShockEventModel> ShockData { get; } = new List<ShockEventModel>();

        public EpisodeDurationModel EpisodeDuration { get; set;}

        /// <summary>
        /// Excluded from JSON because it is derived; serializing it would duplicate both inactivity
        /// lists.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<CompressionInactivity> InactivityData => VentilationInactivityData.Concat(CompressionInactivityData);

        /// <summary>
        /// Ventilation inactivity, can be duplicates with compression inactivity, 
        /// e.g. compression inactivity that lasts longer than 5 seconds
        /// The ventilation inactivity is defined as not ventilating 
        /// when the product should have delivered ventilation during this time
        /// </summary>
        public IList<CompressionInactivity> VentilationInactivityData { get; } = new List<CompressionInactivity>();

        /// <summary>
        /// Compression inactivity duration, can be duplicates with ventilation inactivity,
        /// e.g. ventilation inactivity that lasts longer than 5 seconds, that is defined as
        /// not ventilating when the product should have delivered ventilation during this time
        /// </summary>
        public IList<CompressionInactivity> CompressionInactivityData { get; } = new List<CompressionInactivity>();

        /// <summary>
        /// Recomputed and re-sorted on every enumeration; cache the result when reading it
        /// repeatedly. Inactivity entries can appear twice, since the two lists may overlap.
        /// Session pauses are not included.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<BaseEventModel> Events => CompressionData
            .Concat<BaseEventModel>(VentilationData)
            .Concat(InactivityData)
            .Concat(ShockData)
            .OrderBy(e => e.StartTime);

        /// <summary>
        /// Pauses are kept apart from Events and never merged into the ordered timeline.
        /// </summary>
        public IList<SessionPauseEventModel> SessionPauses { get; } = new List<SessionPauseEventModel>();
        public IList<BookmarkModel> Bookmarks { get; } = new List<BookmarkModel>();
        public int Protocol { get; set; }
        public string VideoFilePath { get; set; }
        public string HighlightVideoFilePath { get; set; }

        /// <summary>
        /// The datetimeoffset for the start time of the session
        /// </summary>
        public DateTimeOffset SessionStartTime { get; set; }

        /// <summary>
        /// The start time (value) of the first event
        /// </summary>
        public DateTimeOffset FirstEventStartTime { get; set; }

        /// <summary>
        /// Set independently of FirstEventStartTime; compressions need not be the first event.
        /// </summary>
        public DateTimeOffset FirstCompressionTime { get; set; }

        /// <summary>
        /// The timestamp of the first event, not the timestamp (value) of the first event
        /// </summary>
        public long FirstEventTimeStamp { get; set; }


        /// <summary>
        /// Starts as a new scoring model so Score is non-null until something assigns null.
        /// </summary>
        public SessionScoringModel Score { get; set; } = new SessionScoringModel();
    }
}
