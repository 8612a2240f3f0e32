/*
 * Builds a session-results file the way the app fills SsjFileWriter, serializes it, writes it to a
 * temporary file and parses it back with FromJson. The asserts read one value from each section
 * (manikin, session, guidelines, events, statistics, score, waves), so a section lost in either
 * the writing or the reading fails the test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeamReporter.DataBase.Models;
using Xunit;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Waves;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Waves;

namespace TeamReporter.Tests.BaseLibraries
{
    public class SsjFileGeneratorTests
    {
        [Fact]
        public void A_Session_Results_File_Is_Built_Written_And_Read_Back()
        {
            // Built as the app builds it: interface-typed lists and the session's own score model.
            var score = new SessionScoringModel { TotalScore = 85, CompressionScore = 90, VentilationScore = 70, VentRateHighScoreReduction = 5 };
            // The same score object fills both Score and AdditionalScoring, so both sections are
            // written from one set of numbers; only Score is read back below.
            var writer = new SsjFileWriter
            {
                ApplicationName = "TeamReporter",
                ManikinInformation = new ManikinInfo
                {
                    ManikinType = "QCPR",
                    SerialNumber = "123",
                    FirmwareVersion = new List<IHardwareCanInfo> { new HardwareCanInfo { ModuleName = "main", CurrentFirmwareVersion = "1.2.3" } }
                },
                SessionInfo = new SessionInfo { SessionId = "session", SessionProtocol = 1, EpisodeDuration = new EpisodeDuration { LengthOfEpisode = 120000 } },
                Guidelines = new Guidelines { CompressionRateGuideline = new CompressionRateGuideline { LowerLimit = 100, UpperLimit = 120 } },
                Events = new Events
                {
                    CompressionEvents = new[] { new CompressionEvent { StartTime = 1000, MaxCompressionDepth = 52, EventType = "CompressionEvent" } }.Cast<ICompressionEvent>().ToList(),
                    VentilationEvents = new[] { new VentilationEvent { StartTime = 3000, PeakVolume = 500, EventType = "VentilationEvent" } }.Cast<IVentilationEvent>().ToList()
                },
                Statistics = new Statistics { HandPositionStatistics = new HandPositionStatistics { PercentCompressionsWithCorrectHandPosition = 95 } },
                Score = score,
                AdditionalScoring = score,
                CprWaveList = new List<IWave>
                {
                    new Wave { CprWaveType = WaveType.Compression, WavePoints = new List<IWavePoint> { new WavePoint { TimeStamp = 10, Value = 4.5 } } }
                }
            };

            var json = writer.ToJson();
            // The exact text, with one space after the colon, pins both the snake_case key for the
            // hand-position percentage and the formatting that ToJson writes.
            Assert.Contains("\"percentage_of_compressions_with_correct_hand_position\": 95", json);

            // A random name in the temp folder keeps runs apart. WriteToFile adds the .ssj
            // extension itself, which is why the reads below append it.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            writer.WriteToFile(path);
            var written = File.ReadAllText(path + ".ssj");
            // The file is removed right after it is read, before FromJson or any assert can throw
            // and leave it behind.
            File.Delete(path + ".ssj");
            var read = SsjFileWriter.FromJson(written);

            Assert.Equal("123", read.ManikinInformation.SerialNumber);
            // Single() also checks that each list comes back with exactly one entry, and the
            // interface-typed entries are read back as objects holding the written values.
            Assert.Equal("1.2.3", read.ManikinInformation.FirmwareVersion.Single().CurrentFirmwareVersion);
            Assert.Equal(120000, read.SessionInfo.EpisodeDuration.LengthOfEpisode);
            Assert.Equal(120, read.Guidelines.CompressionRateGuideline.UpperLimit);
            Assert.Equal(52, read.Events.CompressionEvents.Single().MaxCompressionDepth);
            Assert.Equal(500, read.Events.VentilationEvents.Single().PeakVolume);
            Assert.Equal(95, read.Statistics.HandPositionStatistics.PercentCompressionsWithCorrectHandPosition);
            Assert.Equal(85, read.Score.TotalScore);
            Assert.Equal(4.5, read.CprWaveList.Single().WavePoints.Single().Value);
        }
    }
}
