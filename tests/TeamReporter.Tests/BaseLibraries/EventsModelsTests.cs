/*
 * Checks the JSON that the event models produce. Each payload is wrapped in a generic envelope,
 * serialized, and parsed back into a JObject so the test can read the output by key. One test
 * sends every payload type the app uses. It asserts the event_type string each one gets and a few
 * nested fields, which shows that property names come out in snake_case and enum values as
 * lower-case strings.
 */
using Newtonsoft.Json.Linq;
using Xunit;
using Zalrevel.Events.Models;
using Zalrevel.Events.Models.Base;
using Zalrevel.Events.Models.Common;
using Zalrevel.Events.Models.Enums;

namespace TeamReporter.Tests.BaseLibraries
{
    public class EventsModelsTests
    {
        /// <summary>
        /// Wraps the payload in Event&lt;T&gt; with a fixed uid and application name, then parses
        /// the serialized text so callers can index the result by key instead of comparing whole
        /// strings. Only the data type changes between calls, and the uid and name are never
        /// asserted.
        /// </summary>
        private static JObject Send<T>(T data) where T : class
        {
            var json = Serialize<T>.ToJson(new Event<T> { EventUid = "uid", ApplicationName = "TeamReporter", Data = data });
            return JObject.Parse(json);
        }

        [Fact]
        public void Each_Payload_The_App_Sends_Is_Wrapped_With_Its_Event_Type_And_Data()
        {
            // The context and manikin are shared by the manikin and training payloads below, so
            // the one field checked on them (the user id) is read from a single payload.
            var context = new Context { SimcaptureUserId = "user", TrainingSessionId = "session" };
            var manikin = new Manikin { Name = "QCPR", SerialNumber = "123", Type = "QCPR", ConnectionType = "BLE" };
            var training = new TrainingSession { CprProtocol = CprProtocol.Aha2020, Type = "Training", Name = "Session" };

            var start = Send(new ApplicationSessionStart
            {
                Application = new Application { Locale = "English" },
                Device = new Device { Type = DeviceType.TabletApp, Model = "m", Manufacturer = "x", Os = "GTK", Locale = "English" }
            });
            Assert.Equal("application_session_start", (string)start["event_type"]);
            // DeviceType.TabletApp comes out as "tablet_app", the enum name in lower case with an
            // underscore between its words.
            Assert.Equal("tablet_app", (string)start["data"]["device"]["type"]);
            Assert.Equal("English", (string)start["data"]["application"]["locale"]);

            var connected = Send(new ManikinConnected { Context = context, Manikin = manikin });
            Assert.Equal("manikin_connected", (string)connected["event_type"]);
            Assert.Equal("user", (string)connected["data"]["context"]["simcapture_user_id"]);

            var disconnect = Send(new ManikinDisconnect { Context = context, IsDisconnectedFromUser = true });
            Assert.Equal("manikin_disconnect", (string)disconnect["event_type"]);
            Assert.True((bool)disconnect["data"]["is_disconnected_from_user"]);

            var lifetime = Send(new ManikinLifetime { Context = context, Manikin = manikin, ManikinLifetimeMetrics = new ManikinLifetimeMetrics { CompressionCounter = 40 } });
            Assert.Equal("manikin_lifetime", (string)lifetime["event_type"]);
            // The int cast reads the token as a number, so the metric is written as a JSON number,
            // not as a string.
            Assert.Equal(40, (int)lifetime["data"]["manikin_lifetime_metrics"]["compression_counter"]);

            var sessionStart = Send(new TrainingSessionStart { Context = context, Manikin = manikin, TrainingSession = training });
            Assert.Equal("training_session_start", (string)sessionStart["event_type"]);
            // CprProtocol.Aha2020 becomes "aha2020", lower-cased with no separator before the
            // digits.
            Assert.Equal("aha2020", (string)sessionStart["data"]["training_session"]["cpr_protocol"]);

            var sessionEnd = Send(new TrainingSessionEnd
            {
                Context = context,
                Manikin = manikin,
                TrainingSession = training,
                CprScore = new CprScore { IsSessionPassed = true, TotalScorePercentage = 85 },
                CprTrainingStatistics = new CprTrainingStatistics
                {
                    Compressions = new CprTrainingStatisticsCompressions { AverageDepthMm = 52 },
                    Ventilations = new CprTrainingStatisticsVentilations { VentilationCount = 4 },
                    Others = new CprTrainingStatisticsOthers { PercentageShockPauses = 3 }
                }
            });
            Assert.Equal("training_session_end", (string)sessionEnd["event_type"]);
            Assert.Equal(85, (int)sessionEnd["data"]["cpr_score"]["total_score_percentage"]);
            Assert.Equal(52, (int)sessionEnd["data"]["cpr_training_statistics"]["compressions"]["average_depth_mm"]);
            // The indexer gives null only when the key is missing, because a written JSON null
            // would come back as a non-null JValue. So this proves that unset score fields are
            // left out of the output.
            Assert.Null(sessionEnd["data"]["cpr_score"]["compression_score_percentage"]);

            var interaction = Send(new UserInteraction
            {
                PageContext = "LoginPage",
                PageElementName = "Skip Button",
                TransitionData = new UserInteractionTransitionData { InteractionType = InteractionType.Click, Value = "Trial" }
            });
            Assert.Equal("user_interaction", (string)interaction["event_type"]);
            // InteractionType.Click is written as "click", while the string value of the element
            // name keeps its space and capitals.
            Assert.Equal("click", (string)interaction["data"]["transition_data"]["interaction_type"]);
            Assert.Equal("Skip Button", (string)interaction["data"]["page_element_name"]);
        }
    }
}
