using Newtonsoft.Json;

using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    /// <summary>
    /// Base for every timed event in a session; Events sorts all subclasses by StartTime.
    /// </summary>
    public abstract class BaseEventModel
    {
        /// <summary>
        /// The start time of the event
        /// </summary>
        public long StartTime { get; set; }
    }
}
