// Stand-in of Azure.Messaging.EventHubs.Producer.EventDataBatch: events gathered for one send, up to
// the hub's size limit (1 MB, counted here as body bytes).
using System;
using System.Collections.Generic;

namespace Azure.Messaging.EventHubs.Producer
{
    public sealed class EventDataBatch : IDisposable
    {
        private readonly List<EventData> events = new List<EventData>();
        private readonly long maximumSizeInBytes;
        private long sizeInBytes;

        internal EventDataBatch(long maximumSizeInBytes)
        {
            this.maximumSizeInBytes = maximumSizeInBytes;
        }

        internal IReadOnlyList<EventData> Events => events;

        public bool TryAdd(EventData eventData)
        {
            if (sizeInBytes + eventData.Body.Length > maximumSizeInBytes)
                return false;
            events.Add(eventData);
            sizeInBytes += eventData.Body.Length;
            return true;
        }

        public void Dispose() => events.Clear();
    }
}
