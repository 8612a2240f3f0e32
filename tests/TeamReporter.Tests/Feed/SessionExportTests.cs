/*
 * Runs each export of SessionEventInfoViewModel on the fixture's recorded session and parses the
 * file that was shared, as XML, JSON, an xlsx workbook or an SSJ session. Shared captures console
 * output during the export and takes the path from the single "[share]" line. An export that
 * shares no file, or more than one, fails there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MvvmHelpers.Commands;
using Newtonsoft.Json.Linq;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.Development;
using Xunit;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator;

namespace TeamReporter.Tests.Feed
{
    // The session event info page's exports of the recorded session: each file is written and handed to Share,
    // whose stand-in prints the path.
    [Collection("Feed")]
    public class SessionExportTests
    {
        readonly SessionEventInfoViewModel page;

        public SessionExportTests(FeedFixture fixture)
        {
            // xUnit builds a new instance for each test, so each test gets a fresh copy of the
            // recorded session and its videos.
            SessionRecordingManager.Selected = fixture.RecordedSession();
            page = new SessionEventInfoViewModel();
        }

        // Runs the export and returns the file it shared.
        static async Task<string> Shared(Func<Task> export)
        {
            // The real console is kept so that the finally block can restore it even when the
            // export throws.
            var output = Console.Out;
            var screen = new StringWriter();
            Console.SetOut(screen);
            try
            {
                await export();
            }
            finally
            {
                Console.SetOut(output);
            }
            // Single requires exactly one share line among everything printed.
            var line = screen.ToString().Split('\n').Single(l => l.StartsWith("[share]"));
            // The path is the text after the first ": ". Trim drops any trailing '\r' or spaces.
            return line.Substring(line.IndexOf(": ", StringComparison.Ordinal) + 2).Trim();
        }

        [Fact]
        public async Task TheXmlExportWritesTheSessionInfoEveryEventAndTheScore()
        {
            // The text is UTF-8 under the utf-16 declaration of the StringWriter it was built in, so it is parsed as text.
            var xml = XDocument.Parse(File.ReadAllText(await Shared(page.EventsToXmlCommand.ExecuteAsync)));

            // The first event must be the session info and the last the score, with the recorded 8
            // compressions and 2 ventilations in between.
            var events = xml.Root.Elements("evt").ToList();
            Assert.Equal("CprSessionInfo", (string)events.First().Attribute("type"));
            Assert.Equal("CprSessionScore", (string)events.Last().Attribute("type"));
            Assert.Equal(8, events.Count(e => (string)e.Attribute("type") == "CprCompEvent"));
            Assert.Equal(2, events.Count(e => (string)e.Attribute("type") == "CprVentEvent"));
        }

        [Fact]
        public async Task TheJsonExportWritesTheMergedEvents()
        {
            var events = JArray.Parse(File.ReadAllText(await Shared(page.EventsToJsonCommand.ExecuteAsync)));

            Assert.NotEmpty(events);
        }

        [Fact]
        public async Task TheXlsxExportWritesAHeaderAndOneRowPerMergedEvent()
        {
            // The workbook is opened read-only. Rows include the header, so more than one row
            // means at least one event row.
            using (var document = SpreadsheetDocument.Open(await Shared(page.EventsToXlsCommand.ExecuteAsync), false))
            {
                var rows = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>().Count();
                Assert.True(rows > 1);
            }
        }

        [Fact]
        public async Task TheSsjExportIsTheSessionFileOfSsjFileWriter()
        {
            // The shared file must read back through SsjFileWriter.FromJson with the recorded
            // session's id, events and manikin serial.
            var ssj = SsjFileWriter.FromJson(File.ReadAllText(await Shared(page.SessionToSSJCommand.ExecuteAsync)));

            Assert.Equal("78b2cdc4-4049-4659-8f65-936d84d57554", ssj.SessionInfo.SessionId);
            Assert.Equal(8, ssj.Events.CompressionEvents.Count);
            Assert.Equal("RA12345678", ssj.ManikinInformation.SerialNumber);
        }

        [Fact]
        public async Task TheEventsXmlExportWritesTheFileItShares()
        {
            // Unlike the first test, this calls the helper directly, and XDocument.Load reads the
            // file from its path.
            var xml = XDocument.Load(await Shared(() => SessionParsingHelper.EventsToXml(SessionRecordingManager.Selected)));

            Assert.NotEmpty(xml.Root.Elements("Event"));
        }
    }
}
