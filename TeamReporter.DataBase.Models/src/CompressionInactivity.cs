/*
 * Holds one inactivity period as the inherited start time plus its length. SessionModel keeps both
 * ventilation and compression inactivity as this type.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    public class CompressionInactivity : BaseEventModel, ICompressionInactivity
    {
        /// <summary>
        /// the whole inactivity duration
        /// </summary>
        public long InactivityDuration { get; set; }
    }
}
