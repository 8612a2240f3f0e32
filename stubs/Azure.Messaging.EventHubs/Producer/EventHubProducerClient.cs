// Stand-in of Azure.Messaging.EventHubs.Producer.EventHubProducerClient: no Event Hubs server can be
// had, so each event of a batch sent is appended (its body, one line) to analytics.log in the app's
// data folder, which the AppCenter stand-in writes too. A closed client refuses further work.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Azure.Messaging.EventHubs.Producer
{
    public class EventHubProducerClient : IAsyncDisposable
    {
        private const long MaximumBatchSize = 1024 * 1024;
        private static readonly object fileLock = new object();
        private bool closed;

        public EventHubProducerClient(string connectionString, string eventHubName)
        {
        }

        public ValueTask<EventDataBatch> CreateBatchAsync(CancellationToken cancellationToken = default)
        {
            ThrowIfClosed();
            return new ValueTask<EventDataBatch>(new EventDataBatch(MaximumBatchSize));
        }

        public Task SendAsync(EventDataBatch eventBatch, CancellationToken cancellationToken = default)
        {
            ThrowIfClosed();
            lock (fileLock)
                using (var log = new FileStream(Path.Combine(Path.GetDirectoryName(FileSystem.AppDataDirectory), "analytics.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    foreach (var eventData in eventBatch.Events)
                    {
                        log.Write(eventData.Body.Span);
                        log.WriteByte((byte)'\n');
                    }
            return Task.CompletedTask;
        }

        public ValueTask DisposeAsync()
        {
            closed = true;
            return default;
        }

        private void ThrowIfClosed()
        {
            if (closed)
                throw new ObjectDisposedException(nameof(EventHubProducerClient));
        }
    }
}
