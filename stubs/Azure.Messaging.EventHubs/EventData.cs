// Stand-in of Azure.Messaging.EventHubs.EventData: an event's body bytes.
using System;

namespace Azure.Messaging.EventHubs
{
    public class EventData
    {
        public EventData(ReadOnlyMemory<byte> eventBody)
        {
            Body = eventBody;
        }

        internal ReadOnlyMemory<byte> Body { get; }
    }
}
