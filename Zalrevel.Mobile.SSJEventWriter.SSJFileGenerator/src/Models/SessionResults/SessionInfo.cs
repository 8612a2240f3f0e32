/*
 * Describes a session through type and protocol codes, an id, an expected duration in seconds, a
 * UTC start time as a long, an episode duration and participants.
 */
using System.Collections.Generic;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults
{
    public class SessionInfo : ISessionInfo
    {    
        public int? UserSessionType { get; set; }
        public string SessionId { get; set; }
        public double? ExpectedSessionDurationSec { get; set; }
        public int? SessionProtocol { get; set; }
        public long? SessionStartTimeUtc { get; set; }
        public IEpisodeDuration EpisodeDuration { get; set; }
        /// <summary>
        /// Nothing here creates this list, so it stays null until assigned.
        /// </summary>
        public List<IParticipant> Participants { get; set; }
    }
}
