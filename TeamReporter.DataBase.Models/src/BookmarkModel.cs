using System;

namespace TeamReporter.DataBase.Models
{
    /// <summary>
    /// A marker placed on the session timeline.
    /// </summary>
    public class BookmarkModel
    {
        /// <summary>
        /// The timestamp of the bookmark
        /// </summary>
        public double TimeStampInMs { get; set; }
        /// <summary>
        /// Set independently of the timestamp; nothing here checks the pair.
        /// </summary>
        public BookmarkType Type { get; set; }
    }
}
