namespace TeamReporter.DataBase.Models
{
    public class SessionPauseEventModel : BaseEventModel
    {
        /// <summary>
        /// The total duration of the session pause
        /// </summary>
        public long Duration { get; set; }
    }
}
