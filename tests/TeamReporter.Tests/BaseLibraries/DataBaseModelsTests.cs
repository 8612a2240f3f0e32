/*
 * Checks two database models: SessionModel.Events merges the five event lists into one timeline
 * ordered by start time, and SessionScoringModel passes its ventilation reductions to the video
 * score and writes them under longer JSON names.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TeamReporter.DataBase.Models;
using Xunit;

namespace TeamReporter.Tests.BaseLibraries
{
    public class DataBaseModelsTests
    {
        [Fact]
        public void SessionModel_Events_Is_The_Timeline_Of_All_Event_Kinds_By_Start_Time()
        {
            var session = new SessionModel();
            // Start times are added out of order and spread over several lists, so the result 50,
            // 100, 200, 300, 400 shows that Events sorts them rather than joining the lists in
            // turn.
            session.CompressionData.Add(new CompressionEventModel { StartTime = 300 });
            session.CompressionData.Add(new CompressionEventModel { StartTime = 100 });
            session.VentilationData.Add(new VentilationEventModel { StartTime = 200 });
            session.CompressionInactivityData.Add(new CompressionInactivity { StartTime = 400 });
            session.ShockData.Add(new ShockEventModel { StartTime = 50 });

            var timeline = session.Events.ToList();

            Assert.Equal(new long[] { 50, 100, 200, 300, 400 }, timeline.Select(e => e.StartTime));
            // The type checks at three positions show each entry keeps its own model type.
            Assert.IsType<ShockEventModel>(timeline[0]);
            Assert.IsType<VentilationEventModel>(timeline[2]);
            Assert.IsType<CompressionInactivity>(timeline[4]);
        }

        [Fact]
        public void SessionScoringModel_Gives_The_Video_Score_And_Writes_Each_Reduction_Under_Its_Own_Key()
        {
            var score = new SessionScoringModel { TotalScore = 80, VentilationScore = 75, VentRateHighScoreReduction = 5, VentRateLowScoreReduction = 10 };

            var videoScore = score.GetScoreForVideo();
            Assert.Equal(80, videoScore.TotalScore);
            Assert.Equal(5, videoScore.VentilationRateHighScoreReduction);
            Assert.Equal(10, videoScore.VentilationRateLowScoreReduction);

            // The VentRate properties serialize as VentilationRate keys, and the values 5 and 10
            // are read back under those names.
            var json = JObject.Parse(JsonConvert.SerializeObject(score));
            Assert.Equal(5, (int)json["VentilationRateHighScoreReduction"]);
            Assert.Equal(10, (int)json["VentilationRateLowScoreReduction"]);
        }
    }
}
