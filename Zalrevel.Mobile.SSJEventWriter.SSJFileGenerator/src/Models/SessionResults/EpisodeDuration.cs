/*
 * Holds start and stop timestamps and an episode length, all nullable longs, each set on its own.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults
{
    public class EpisodeDuration : IEpisodeDuration
    {
        public long? StartTimeStamp { get; set; }
        public long? StopTimeStamp { get; set; }
        public long? LengthOfEpisode { get; set; }
    }
}
