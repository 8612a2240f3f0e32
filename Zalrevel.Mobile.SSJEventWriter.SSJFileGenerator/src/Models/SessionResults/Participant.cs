/*
 * Wraps one participant identifier string, the item type of SessionInfo's Participants list.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults
{
    public class Participant:IParticipant
    {
        public string ParticipantId { get; set; }
    }
   
}
