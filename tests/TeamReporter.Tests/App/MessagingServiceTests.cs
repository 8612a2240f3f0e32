/*
 * Checks MessagingService routing: a subscriber gets only the messages sent with its argument
 * type, the subscriber without an argument gets only sends without one, and Unsubscribe by name
 * removes both.
 */
using System.Collections.Generic;
using TeamReporter.App.Shared.Services.MessagingService;
using Xunit;

namespace TeamReporter.Tests.App
{
    public class MessagingServiceTests
    {
        [Fact]
        public void SendMessage_ReachesSubscribersOfItsArgumentTypeUntilUnsubscribed()
        {
            var service = new MessagingService();
            var received = new List<string>();
            service.Subscribe("Offline", _ => received.Add("plain"));
            service.Subscribe<int>("Offline", (_, value) => received.Add($"int {value}"));

            service.SendMessage("Offline");
            service.SendMessage("Offline", 5);
            service.SendMessage("Offline", "text");
            service.Unsubscribe("Offline");
            service.SendMessage("Offline");

            // The string send matches no subscriber and the send after Unsubscribe reaches none,
            // so only two entries remain.
            Assert.Equal(new[] { "plain", "int 5" }, received);
        }
    }
}
