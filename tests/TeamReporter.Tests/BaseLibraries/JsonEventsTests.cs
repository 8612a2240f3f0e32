/*
 * Round-trips one element-interaction event through its own ToJson and FromJson. It checks that
 * the event type, the common properties, the timestamp and version that Event fills itself, and
 * the nested interaction data all survive, while data that was never set stays null.
 */
using JsonEvents.CPREvents.DataModel;
using JsonEvents.CPREvents.Enums;
using JsonEvents.Utils;
using Xunit;

namespace TeamReporter.Tests.BaseLibraries
{
    public class JsonEventsTests
    {
        [Fact]
        public void An_Event_Is_Serialized_And_Read_Back()
        {
            var common = new EventCommonProperties { EventDataSchema = "1.0", ApplicationSessionId = "app-session", ApplicationSerialNumber = "serial" };
            var evnt = new Event(common, EventType.ElementInteraction);
            evnt.Data.UserInteractionData = new UserInteractionData
            {
                PageContext = "DebriefPage",
                TransitionData = new TransitionData { InteractionType = UserInteractionType.Click.StringValue() }
            };

            var read = Event.FromJson(evnt.ToJson());

            Assert.Equal("element_interaction", read.EventType);
            Assert.Equal("app-session", read.ApplicationSessionId);
            // The test sets neither value, so comparing the copy with the original proves that
            // whatever Event stored comes back unchanged.
            Assert.Equal(evnt.EventTimeStampMs, read.EventTimeStampMs);
            Assert.Equal(evnt.ApplicationVersion, read.ApplicationVersion);
            Assert.Equal("DebriefPage", read.Data.UserInteractionData.PageContext);
            // StringValue() maps Click to "interaction_click", and that string is read back as it
            // was written.
            Assert.Equal("interaction_click", read.Data.UserInteractionData.TransitionData.InteractionType);
            Assert.Null(read.Data.ErrorInfo);
        }
    }
}
