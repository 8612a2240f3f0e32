/*
 * Turns the session held by a SessionRecordingManager into files the user can share: a hand-built
 * XML event list, a JSON or XML list of merged events, an SSJ session file, and an xlsx
 * spreadsheet. Each public export reads session.CurrentSessionData, writes its output to a file in
 * the app cache directory named with the current tick count, and returns the task of the platform
 * share request for that file. The hand-built XML goes through AppendSessionInfo, then AppendEvent
 * once per event, then AppendSessionScore, and every element gets its "param" children through
 * AddParameter. ConvertSessionToSSJWriter copies guidelines, session info, statistics, score and
 * raw events into an SsjFileWriter. It also writes computed subscores back onto the session's own
 * score model through UpdateSubscore.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Autofac;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;
using Newtonsoft.Json;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.DataBase.Models;
using Xamarin.Essentials;

namespace TeamReporter.App.Shared.Helpers
{
    /// <summary>
    /// Stateless helpers: the public methods are independent entry points, and the private ones are
    /// XML builders and score arithmetic that only they call.
    /// </summary>
    public static class SessionParsingHelper
    {
        /// <summary>
        /// Unit labels that AddParameter writes as the "units" attribute of a param element; a
        /// param without a unit gets no such attribute.
        /// </summary>
        private const string UnitsMM = "mm";
        private const string UnitsMs = "ms";
        private const string UnitsMl = "ml";
        private const string UnitsVpm = "vpm";
        private const string UnitsSec = "sec";
        private const string UnitsJ = "J";
        private const string UnitsPercent = "percent";

        /// <summary>
        /// Builds an "eventList" document whose children come in a fixed order: one CprSessionInfo
        /// element, one element per entry of CurrentSessionData.Events in list order, then one
        /// CprSessionScore element. The file is written synchronously before the share request
        /// starts, so the file exists even if sharing is cancelled.
        /// </summary>
        public static Task GenerateSessionXml(SessionRecordingManager session)
        {
            var xmlReport = new XmlDocument();

            var xmlRoot = xmlReport.CreateElement("eventList");
            // These calls add the xsi and xsd prefix declarations to the root as plain attributes;
            // no element in the output uses either prefix.
            xmlRoot.SetAttribute("xmlns:xsi","http://www.w3.org/2001/XMLSchema-instance" );
            xmlRoot.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            var enumerable = session.CurrentSessionData.Events;
            // Called before the event loop so that session info is the first child of the root.
            xmlRoot.AppendSessionInfo(xmlReport, session);
            foreach (var eventValue in enumerable)
            {
                // AppendEvent always appends an element, so the number of event elements equals
                // the number of entries in Events, including entries of a type it does not
                // recognise.
                xmlRoot.AppendEvent(xmlReport, eventValue);
            }

            // Appended after the loop so that the score element is the last child; the root joins
            // the document only after all children are in place.
            xmlRoot.AppendSessionScore(xmlReport, session);
            xmlReport.AppendChild(xmlRoot);

            using (var stringWriter = new StringWriter())
            {
                using (var xmlTextWriter = XmlWriter.Create(stringWriter))
                {
                    xmlReport.WriteTo(xmlTextWriter);
                    // The writer buffers its output, so it must be flushed before the
                    // StringBuilder is read below; otherwise the text saved to the file could be
                    // cut short.
                    xmlTextWriter.Flush();

                    // The tick count makes each export's name distinct in practice. This method
                    // and EventsToXml share the events_*.xml pattern and can only be told apart by
                    // their content.
                    var filepath = Path.Combine(FileSystem.CacheDirectory, $"events_{DateTime.Now.Ticks}.xml");
                    var fileContent = stringWriter.GetStringBuilder().ToString();
                    // The storage service is resolved from the app container on each call; the
                    // other exports do the same.
                    App.Container.Resolve<IDeviceStorageService>().WriteTextToFile(filepath, fileContent);

                    var file = new ShareFileRequest
                    {
                        Title = "CPR Events XML",
                        File = new ShareFile(filepath)
                    };
                    // The method returns from inside the using blocks, so both writers are
                    // disposed as it returns. The text has already been copied out, and the share
                    // task is returned to the caller without being awaited.
                    return Share.RequestAsync(file);
                }
            }
        }

        /// <summary>
        /// Merges the four raw event lists into one event sequence and writes it as indented JSON.
        /// Unlike the xlsx and EventsToXml exports there is no empty check, so a session with no
        /// events still produces and shares a file holding an empty JSON array.
        /// </summary>
        public static Task EventsToJson(SessionRecordingManager session)
        {
            var currentSessionData = session.CurrentSessionData;

            // The default instance of the ingestion service is shared by all three merged-event
            // exports, and each passes the lists in the same order: compressions, ventilations,
            // inactivity, shocks.
            var events = Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions.SingletonWithInterface<DataIngestion, IDataIngestion>.Default
                .GetListOfEventsFromCprEvents(
                    currentSessionData.CompressionData,
                    currentSessionData.VentilationData,
                    currentSessionData.InactivityData,
                    currentSessionData.ShockData);

            var filepath = Path.Combine(FileSystem.CacheDirectory, $"events_{DateTime.Now.Ticks}.json");
            App.Container.Resolve<IDeviceStorageService>().WriteTextToFile(filepath, JsonConvert.SerializeObject(events, Newtonsoft.Json.Formatting.Indented));

            var file = new ShareFileRequest
            {
                Title = "CPR Events JSON",
                File = new ShareFile(filepath)
            };
            return Share.RequestAsync(file);
        }

        /// <summary>
        /// Builds the SSJ model from the current session, using the session model's own Id as the
        /// SSJ session id, and writes the serialized JSON to a session_*.json file. Building the
        /// model changes the subscore fields on CurrentSessionData.Score, so those stay filled
        /// after the export.
        /// </summary>
        public static Task SessionToSSJ(SessionRecordingManager session)
        {
            var sessionModel = session.CurrentSessionData;
            var filepath = Path.Combine(FileSystem.CacheDirectory, $"session_{DateTime.Now.Ticks}.json");
            // The session manager serves as the extension target and also supplies sessionModel,
            // so both arguments describe the same session.
            var serializedSsjFile = Serialize.ToJson(ConvertSessionToSSJWriter(session, sessionModel, sessionModel.Id));
            App.Container.Resolve<IDeviceStorageService>().WriteTextToFile(filepath, serializedSsjFile);

            var file = new ShareFileRequest
            {
                Title = "CPR Events SSJ",
                File = new ShareFile(filepath)
            };
            return Share.RequestAsync(file);
        }

        /// <summary>
        /// Writes the merged events as an xlsx workbook with one sheet named "Events": a header row
        /// of property names, then one row per event. When the merged sequence is empty, it writes
        /// no file and returns a completed task without sharing anything.
        /// </summary>
        public static Task EventsToXsl(SessionRecordingManager session)
        {
            var currentSessionData = session.CurrentSessionData;

            var events = Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions.SingletonWithInterface<DataIngestion, IDataIngestion>.Default
                .GetListOfEventsFromCprEvents(
                    currentSessionData.CompressionData,
                    currentSessionData.VentilationData,
                    currentSessionData.InactivityData,
                    currentSessionData.ShockData);

            // Same early return as EventsToXml; the events are enumerated again further down to
            // fill the rows.
            if (!events.Any())
            {
                return Task.CompletedTask;
            }

            var filepath = Path.Combine(FileSystem.CacheDirectory, $"events_{DateTime.Now.Ticks}.xlsx");

            // The package is created directly at the cache path, and disposing it at the end of
            // the using block releases the file before it is shared.
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(filepath, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();

                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                var sheetData = new SheetData();
                sheetPart.Worksheet = new Worksheet(sheetData);

                // The sheet entry points at the worksheet part through its relationship id.
                // SheetId 1 is enough because the workbook only ever has this one sheet.
                var sheet = new Sheet { Id = workbookPart.GetIdOfPart(sheetPart), SheetId = 1, Name = "Events" };
                workbookPart.Workbook.AppendChild(new Sheets(sheet));

                var headerRow = sheetData.AppendChild(new Row());
                // Reflection on an interface type returns only the properties declared on that
                // interface itself, not those of interfaces it inherits. The order is not
                // guaranteed, but the header and every data row use this same array, so the
                // columns stay aligned.
                var properties = typeof(IEvent).GetProperties();
                foreach (var p in properties)
                {
                    headerRow.Append(
                        ConstructCell(p.Name, CellValues.String)
                    );
                }

                foreach (var eventValue in events)
                {
                    var row = sheetData.AppendChild(new Row());
                    foreach (var p in properties)
                    {
                        // Every value goes into the sheet as a text cell holding ToString output,
                        // so numbers appear as text in the spreadsheet. A property that is null on
                        // an event throws here and ends the export before anything is shared.
                        row.Append(
                            ConstructCell(p.GetValue(eventValue).ToString(), CellValues.String)
                        );
                    }
                }

                // Saves the workbook part before closing the package, so the workbook XML is in
                // the file when Close flushes it.
                workbookPart.Workbook.Save();
                document.Close();
            }

            var file = new ShareFileRequest
            {
                Title = "CPR Events XSL",
                File = new ShareFile(filepath)
            };
            return Share.RequestAsync(file);
        }

        /// <summary>
        /// Builds a cell whose text is stored directly on the cell with the given data type; no
        /// shared string table is used, so repeated values are written again in each cell.
        /// </summary>
        private static Cell ConstructCell(string value, CellValues dataTypes)
        {
            return new Cell()
            {
                CellValue = new CellValue(value),
                DataType = new EnumValue<CellValues>(dataTypes)
            };
        }

        /// <summary>
        /// Returns right away when there are no events. Otherwise it writes the merged events as
        /// XML to a cache file and shares it.
        /// </summary>
        public static Task EventsToXml(SessionRecordingManager session)
        {
            // The merge step and the empty check match EventsToXsl; only the output format
            // differs.
            var currentSessionData = session.CurrentSessionData;

            var events = Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions.SingletonWithInterface<DataIngestion, IDataIngestion>.Default
                .GetListOfEventsFromCprEvents(
                    currentSessionData.CompressionData,
                    currentSessionData.VentilationData,
                    currentSessionData.InactivityData,
                    currentSessionData.ShockData);

            if (!events.Any())
            {
                return Task.CompletedTask;
            }

            var filepath = Path.Combine(FileSystem.CacheDirectory, $"events_{DateTime.Now.Ticks}.xml");
            // The events are wrapped in an object with a single Event property, serialized to
            // JSON, and then converted to XML under the root "Events". Json.NET turns each array
            // item into its own repeated Event element, so two events become Events containing two
            // Event children.
            App.Container.Resolve<IDeviceStorageService>().WriteTextToFile(filepath, JsonConvert.DeserializeXNode(JsonConvert.SerializeObject(new { Event = events }), "Events").ToString());
            var file = new ShareFileRequest
            {
                Title = "CPR Events XML",
                File = new ShareFile(filepath)
            };
            return Share.RequestAsync(file);
        }

        /// <summary>
        /// Builds the SSJ model from two sources: the manager supplies the CPR summary, manikin
        /// card, session statistics, session time and session type, and sessionModel supplies the
        /// episode, protocol, score and raw event lists. No file is written here; the caller
        /// serializes the result.
        /// </summary>
        public static SsjFileWriter ConvertSessionToSSJWriter(this SessionRecordingManager sessionManager, SessionModel sessionModel, string sessionId)
        {
            var ssjFileWriter = new SsjFileWriter();

            // Three separate statistic sources are read below: CurrentCprData for most of the
            // statistics, CurrentSessionStatistic for timings and pauses, and its
            // SummaryQCPRStatistic for pause breakdowns.
            var summaryCpr = sessionManager.CurrentCprData;
            var decodedCprCard = sessionManager.ManikinInfo;
            var sessionStatistic = sessionManager.CurrentSessionStatistic;

            // The application name is the installed package name read at run time.
            ssjFileWriter.ApplicationName = AppInfo.PackageName;
            ssjFileWriter.ManikinInformation = new Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo.ManikinInfo
            {
                ManikinType = decodedCprCard.ManikinType,
                SerialNumber = decodedCprCard.SerialNumber
            };
            // Each guideline group is copied only when the manikin card has it; a missing group
            // becomes null in the SSJ model rather than an empty object. The region, organization
            // and patient-age values become their ToString names, and PreVentilationUsage becomes
            // its integer value.
            ssjFileWriter.Guidelines = new Guidelines
            {
                CompressionCountGuideline = decodedCprCard.CompressionCountGuideline != null ? new CompressionCountGuideline
                {
                    MinimumNumberOfCompressionsPerCycleForCompressionsOnly = decodedCprCard.CompressionCountGuideline.MinimumNumberOfCompressionsPerCycleForCompressionsOnly,
                    NumberOfCompressionsPerCycleForSingleRescuerCpr = decodedCprCard.CompressionCountGuideline.NumberOfCompressionsPerCycleForSingleRescuerCpr,
                    NumberOfCompressionsPerCycleForTwoRescuerCpr = decodedCprCard.CompressionCountGuideline.NumberOfCompressionsPerCycleForTwoRescuerCpr
                } : null,
                CompressionDepthGuideline = decodedCprCard.CompressionDepthGuideline != null ? new CompressionDepthGuideline
                {
                    DisableScorePenaltyOnToDeep = decodedCprCard.CompressionDepthGuideline.DisableScorePenaltyOnToDeep,
                    LowerLimit = decodedCprCard.CompressionDepthGuideline.LowerLimit,
                    UpperLimit = decodedCprCard.CompressionDepthGuideline.UpperLimit,
                } : null,
                CompressionDetectionGuideline = decodedCprCard.CompressionDetectionGuideline != null ? new CompressionDetectionGuideline
                {
                    MinDepthForCompressionDetection = decodedCprCard.CompressionDetectionGuideline.MinimumDepthForCompressionDetection,
                    MinimumForceForCompressionDetection = decodedCprCard.CompressionDetectionGuideline.MinimumForceForCompressionDetection
                } : null,
                CompressionInactivityGuideline = decodedCprCard.CompressionInactivityGuideline != null ? new CompressionInactivityGuideline
                {
                    HighAlertFeedbackTimeoutInSeconds = decodedCprCard.CompressionInactivityGuideline.HighAlertFeedbackTimeoutInSeconds,
                    MinimumAcceptedFlowTimePercentageForCompressionsOnly = decodedCprCard.CompressionInactivityGuideline.MinimumAcceptedFlowTimePercentageForCompressionsOnly,
                    MinimumAcceptedFlowTimePercentageForSingleRescuerCpr = decodedCprCard.CompressionInactivityGuideline.MinimumAcceptedFlowTimePercentageForSingleRescuerCpr,
                    MinimumAcceptedFlowTimePercentageForTwoRescuerCpr = decodedCprCard.CompressionInactivityGuideline.MinimumAcceptedFlowTimePercentageForTwoRescuerCpr,
                    MinorAlertFeedbackTimeoutInSeconds = decodedCprCard.CompressionInactivityGuideline.MinorAlertFeedbackTimeoutInSeconds,
                    ModerateAlertFeedbackTimeoutInSeconds = decodedCprCard.CompressionInactivityGuideline.ModerateAlertFeedbackTimeoutInSeconds,
                    WarningFeedbackTimeoutInSeconds = decodedCprCard.CompressionInactivityGuideline.WarningFeedbackTimeoutInSeconds,
                } : null,
                CompressionRateGuideline = decodedCprCard.CompressionRateGuideline != null ? new CompressionRateGuideline
                {
                    LowerLimit = decodedCprCard.CompressionRateGuideline.LowerLimit,
                    UpperLimit = decodedCprCard.CompressionRateGuideline.UpperLimit,
                } : null,
                CompressionReleaseGuideline = decodedCprCard.CompressionReleaseGuideline != null ? new CompressionReleaseGuideline
                {
                    AcceptableReleaseDepth = decodedCprCard.CompressionReleaseGuideline.AcceptableReleaseDepth,
                    AcceptableReleaseForce = decodedCprCard.CompressionReleaseGuideline.AcceptableReleaseForce
                } : null,
                GuidelinesDescription = decodedCprCard.GuidelinesDescription != null ? new GuidelinesDescription
                {
                    GeographicRegion = decodedCprCard.GuidelinesDescription.GeographicRegion.ToString(),
                    IsUserDefined = decodedCprCard.GuidelinesDescription.IsUserDefined,
                    ModifiedDay = decodedCprCard.GuidelinesDescription.ModifiedDay,
                    ModifiedMonth = decodedCprCard.GuidelinesDescription.ModifiedMonth,
                    ModifiedYear = decodedCprCard.GuidelinesDescription.ModifiedYear,
                    Number = decodedCprCard.GuidelinesDescription.Number,
                    Organization = decodedCprCard.GuidelinesDescription.Organization.ToString(),
                    PatientAgeType = decodedCprCard.GuidelinesDescription.PatientAgeType.ToString(),
                    Year = decodedCprCard.GuidelinesDescription.Year
                } : null,
                PreVentilationGuideline = decodedCprCard.PreVentilationGuideline != null ? new PreVentilationGuideline
                {
                    MaximumNumber = decodedCprCard.PreVentilationGuideline.MaximumNumber,
                    MinimumNumber = decodedCprCard.PreVentilationGuideline.MinimumNumber,
                    PreVentilationsUsage = (int)decodedCprCard.PreVentilationGuideline.PreVentilationUsage
                } : null,
                VentilationCountGuideline = decodedCprCard.VentilationCountGuideline != null ? new VentilationCountGuideline
                {
                    MinimumNumberOfVentilationsForVentilationsOnly = decodedCprCard.VentilationCountGuideline.MinimumNumberOfVentilationsForVentilationsOnly,
                    NumberOfVentilationsPerCycleForSingleRescuerCpr = decodedCprCard.VentilationCountGuideline.NumberOfVentilationsPerCycleForSingleRescuerCpr,
                    NumberOfVentilationsPerCycleForTwoRescuerCpr = decodedCprCard.VentilationCountGuideline.NumberOfVentilationsPerCycleForTwoRescuerCpr
                } : null,
                VentilationInflationTimeGuideline = decodedCprCard.VentilationInflationTimeGuideline != null ? new VentilationInflationTimeGuideline
                {
                    LowerLimit = decodedCprCard.VentilationInflationTimeGuideline.LowerLimit,
                    UpperLimit = decodedCprCard.VentilationInflationTimeGuideline.UpperLimit
                } : null,
                VentilationRateGuideline = decodedCprCard.VentilationRateGuideline != null ? new VentilationRateGuideline
                {
                    LowerLimit = decodedCprCard.VentilationRateGuideline.LowerLimit,
                    UpperLimit = decodedCprCard.VentilationRateGuideline.UpperLimit
                } : null,
                VentilationVolumeGuideline = decodedCprCard.VentilationVolumeGuideline != null ? new VentilationVolumeGuideline
                {
                    MaxVentilationVolumeInMl = decodedCprCard.VentilationVolumeGuideline.MaxVentilationVolumeInMl,
                    MinVentilationVolumeInMl = decodedCprCard.VentilationVolumeGuideline.MinVentilationVolumeInMl
                } : null
            };
            // The start time is stored as UtcTicks, counted in 100-nanosecond units, while the
            // expected duration is SessionTime in seconds; for example, a 2-minute session gives
            // 120. The user session type is stored as its integer enum value.
            ssjFileWriter.SessionInfo = new SessionInfo
            {
                EpisodeDuration = new EpisodeDuration()
                {
                    LengthOfEpisode = sessionModel.EpisodeDuration.LengthOfEpisode,
                    StartTimeStamp = sessionModel.EpisodeDuration.StartTime,
                    StopTimeStamp = sessionModel.EpisodeDuration.StopTime,
                },
                ExpectedSessionDurationSec = sessionManager.SessionTime.TotalSeconds,
                SessionId = sessionId,
                SessionProtocol = sessionModel.Protocol,
                UserSessionType = (int)sessionManager.SessionType,
                SessionStartTimeUtc = sessionModel.SessionStartTime.UtcTicks
            };

            // Used only for the pause statistics below; the other statistic groups read from
            // summaryCpr.
            var summaryStatistic = sessionManager.CurrentSessionStatistic.SummaryQCPRStatistic;

            // Each group is copied field by field from summaryCpr. If the assessment timings are
            // fractional, Convert.ToInt32 rounds them to the nearest whole second with ties to
            // even, so 12.5 gives 12 and 13.5 gives 14.
            ssjFileWriter.Statistics = new Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics.Statistics
            {
                CompressionDepthStatistics = new CompressionDepthStatistics
                {
                    AverageCompressionDepth = summaryCpr.CompressionDepthStatistics.AverageCompressionDepth,
                    PctAdequateDepth = summaryCpr.CompressionDepthStatistics.PctAdequateDepth,
                    PctCompWithCompleteRelease = summaryCpr.CompressionDepthStatistics.PctCompWithCompleteRelease,
                    PctTooDeepDepth = summaryCpr.CompressionDepthStatistics.PctTooDeepDepth,
                    PctTooShallowDepth = summaryCpr.CompressionDepthStatistics.PctTooShallowDepth,
                    StdDevCompressionDepth = summaryCpr.CompressionDepthStatistics.StdDevCompressionDepth
                },
                CompressionRateStatistics = new CompressionRateStatistics
                {
                    AverageCompressionRate = summaryCpr.CompressionRateStatistics.AverageCompressionRate,
                    PctAdequateRate = summaryCpr.CompressionRateStatistics.PctAdequateRate,
                    PctCompressionsTooFast = summaryCpr.CompressionRateStatistics.PctCompressionsTooFast,
                    PctCompressionsTooSlow = summaryCpr.CompressionRateStatistics.PctCompressionsTooSlow,
                    StdDevCompressionRate = summaryCpr.CompressionRateStatistics.StdDevCompressionRate
                },
                GeneralCompressionStatistics = new GeneralCompressionStatistics
                {
                    AverageNumberOfCompressionsPerCycle = summaryCpr.GeneralCompressionStatistics.AverageNumberOfCompressionsPerCycle,
                    HandsOnTime = summaryCpr.GeneralCompressionStatistics.HandsOnTime,
                    MaxNumberOfCompressionsPerCycle = summaryCpr.GeneralCompressionStatistics.MaxNumberOfCompressionsPerCycle,
                    MinNumberOfCompressionsPerCycle = summaryCpr.GeneralCompressionStatistics.MinNumberOfCompressionsPerCycle,
                    NumberOfCompressionInactivityPeriods = summaryCpr.GeneralCompressionStatistics.NumberOfCompressionInactivityPeriods,
                    NumberOfCompressionsWithNoErrors = summaryCpr.GeneralCompressionStatistics.NumberOfCompressionsWithNoErrors,
                    PercentHandsOnTime = summaryCpr.GeneralCompressionStatistics.PercentHandsOnTime,
                    TotalNumberOfCompressionCycles = summaryCpr.GeneralCompressionStatistics.TotalNumberOfCompressionCycles,
                    TotalNumberOfCompressions = summaryCpr.GeneralCompressionStatistics.TotalNumberOfCompressions
                },
                GeneralVentilationStatistics = new GeneralVentilationStatistics
                {
                    AverageNumberOfVentilationsPerCycle = summaryCpr.GeneralVentilationStatistics.AverageNumberOfVentilationsPerCycle,
                    AvgInflationTime = summaryCpr.GeneralVentilationStatistics.AvgInflationTime,
                    MaxNumberOfVentilationsPerCycle = summaryCpr.GeneralVentilationStatistics.MaxNumberOfVentilationsPerCycle,
                    MinNumberOfVentilationsPerCycle = summaryCpr.GeneralVentilationStatistics.MinNumberOfVentilationsPerCycle,
                    NumberOfVentilations = summaryCpr.GeneralVentilationStatistics.NumberOfVentilations,
                    TotalNumberOfVentilationCycles = summaryCpr.GeneralVentilationStatistics.TotalNumberOfVentilationCycles
                },
                VentilationRateStatistics = new VentilationRateStatistics
                {
                    AvgVentilationRate = summaryCpr.VentilationRateStatistics.AvgVentilationRate,
                    PctVentilationAdequateRate = summaryCpr.VentilationRateStatistics.PctVentilationAdequateRate,
                    PctVentilationTooFast = summaryCpr.VentilationRateStatistics.PctVentilationTooFast,
                    PctVentilationTooSlow = summaryCpr.VentilationRateStatistics.PctVentilationTooSlow,
                    StdDevVentilationRate = summaryCpr.VentilationRateStatistics.StdDevVentilationRate
                },
                VentilationVolumeStatistics = new VentilationVolumeStatistics
                {
                    AvgVentilationVolume = summaryCpr.VentilationVolumeStatistics.AvgVentilationVolume,
                    PctVentilationAdequateVolume = summaryCpr.VentilationVolumeStatistics.PctVentilationAdequateVolume,
                    PctVentilationExcessiveVolume = summaryCpr.VentilationVolumeStatistics.PctVentilationExcessiveVolume,
                    PctVentilationShallowVolume = summaryCpr.VentilationVolumeStatistics.PctVentilationShallowVolume,
                    StdDevVentilationVolume = summaryCpr.VentilationVolumeStatistics.StdDevVentilationVolume,
                    VentilationAdequateVolume = summaryCpr.VentilationVolumeStatistics.VentilationAdequateVolume,
                    VentilationExcessiveVolume = summaryCpr.VentilationVolumeStatistics.VentilationExcessiveVolume,
                    VentilationShallowVolume = summaryCpr.VentilationVolumeStatistics.VentilationShallowVolume
                },
                AdditionalPerformanceMetrics = new AdditionalPerformanceMetrics
                {
                    TimeToFirstShockInSeconds = Convert.ToInt32(sessionStatistic.SummaryStatisticAssessment.TimeToFirstShock),
                    TimeToInitialAssessmentInSeconds = Convert.ToInt32(sessionStatistic.SummaryStatisticAssessment.TimeToFirstEvent),
                },
                HpCprStatistics = new HpCprStatistics
                {
                    HpCprVentilationsPerMinute = sessionStatistic.SummaryStatisticVentilation.VentilationRate,
                },
            };

            // Fills the subscore fields on the session's score object in place. This must happen
            // before the score is assigned further down, so the serialized score includes them.
            UpdateSubscore(sessionModel.Score);

            // Takes the Value of the first pause entry of type Other. It stays null when Pauses is
            // null or holds no Other entry.
            var pausedTimeMsec = summaryStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Other)?.Value;
            // For PercentOfOtherPauses, a missing or negative value becomes 0. The average and the
            // ventilation-pause fields pass null through unchanged. LongestPauseInSeconds is
            // rounded with Math.Round, which rounds ties to even: 12.5 s gives 12 and 12.6 s gives
            // 13.
            ssjFileWriter.Statistics.GeneralPauseStatistics = new GeneralPauseStatistics()
            {
                AvgTimeOtherPausesSecs = summaryStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Other)?.AverageValue,
                LongestPauseInSeconds = Convert.ToInt32(Math.Round((double)sessionManager.CurrentSessionStatistic.SummaryStatisticSessionScore.LongestPauseTime.TotalSeconds)),
                PercentOfOtherPauses = pausedTimeMsec == null || pausedTimeMsec < 0 ? 0 : pausedTimeMsec.Value,
                PercentageVentilationPauses = summaryStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Ventilations)?.Value,
                AvgVentilationPauses = summaryStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Ventilations)?.AverageValue
            };

            // The share of compressions with correct hand position is taken from the compression
            // summary, not from summaryCpr.
            ssjFileWriter.Statistics.HandPositionStatistics = new HandPositionStatistics
            {
                PercentCompressionsWithCorrectHandPosition = sessionManager.CurrentSessionStatistic.SummaryStatisticCompression.HandPositionGoodPercent
            };

            // Score and AdditionalScoring refer to the same score object, including the subscores
            // set above.
            ssjFileWriter.Score = sessionModel.Score;
            ssjFileWriter.AdditionalScoring = sessionModel.Score;

            // Each raw list is projected into SSJ event objects tagged with a fixed EventType
            // string and stored as an interface-typed list built eagerly with ToList. For shocks,
            // negative pre-, post- and peri-shock values are clamped to 0.0, so a PreShock of -3
            // is written as 0.0. InactivityDuration becomes CompressionInactivityTime.
            ssjFileWriter.Events = new Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Events.Events
            {
                CompressionEvents = sessionModel.CompressionData.Select(compression => new CompressionEvent
                {
                    CompressionRate = compression.CompressionRate,
                    HandPosition = compression.HandPosition,
                    IncompleteRelease = compression.IncompleteRelease,
                    MaxCompressionDepth = compression.MaxCompressionDepth,
                    ReleaseDepth = compression.ReleaseDepth,
                    StartTime = compression.StartTime,
                    TimeToPeak = compression.TimeToPeak,
                    TimeToStop = compression.TimeToStop,
                    EventType = "CompressionEvent"
                }).Cast<Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events.ICompressionEvent>().ToList(),

                VentilationEvents = sessionModel.VentilationData.Select(ventilation => new VentilationEvent
                {
                    InflationTime = ventilation.InflationTime,
                    PeakVolume = ventilation.PeakVolume,
                    StartTime = ventilation.StartTime,
                    VentilationRate = ventilation.VentilationRate,
                    EventType = "VentilationEvent"
                }).Cast<Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events.IVentilationEvent>().ToList(),

                ShockEvents = sessionModel.ShockData.Select(shock => new ShockEvent
                {
                    AfterShockTime = shock.PostShock < 0 ? 0.0 : shock.PostShock,
                    BeforeShockTime = shock.PreShock < 0 ? 0.0 : shock.PreShock,
                    StartTime = shock.StartTime,
                    TotalDuration = shock.PeriShock < 0 ? 0.0 : shock.PeriShock,
                    EventType = "ShockEvent"
                }).Cast<Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events.IShockEvent>().ToList(),

                InactivityEvents = sessionModel.InactivityData.Select(inactivity => new InactivityEvent
                {
                    CompressionInactivityTime = inactivity.InactivityDuration,
                    StartTime = inactivity.StartTime,
                    EventType = "InactivityEvent"
                }).Cast<Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events.IInactivityEvent>().ToList()
            };

            return ssjFileWriter;
        }

        /// <summary>
        /// Picks the node builder from the runtime type of the event, and the first matching check
        /// wins. An event of any other type still adds an "evt" element, but one with no attributes
        /// or params.
        /// </summary>
        static void AppendEvent(this XmlElement node, XmlDocument xmlDocument, BaseEventModel eventValue)
        {
            var xmlElement = xmlDocument.CreateElement("evt");
            
            if (eventValue is CompressionEventModel)
            {
                xmlElement.AppendCompressionEventNode(xmlDocument, eventValue as CompressionEventModel);
            }
            else if (eventValue is VentilationEventModel)
            {
                xmlElement.AppendVentilationEventNode(xmlDocument, eventValue as VentilationEventModel);
            }
            else if (eventValue is CompressionInactivity)
            {
                xmlElement.AppendInactivityEventNode(xmlDocument, eventValue as CompressionInactivity);
            }
            else if (eventValue is ShockEventModel)
            {
                xmlElement.AppendShockEventNode(xmlDocument, eventValue as ShockEventModel);
            }
            
            node.AppendChild(xmlElement);
        }
        
        /// <summary>
        /// msecs holds the start time. The end time and peak time are absolute, made by adding
        /// TimeToStop and TimeToPeak to StartTime: a StartTime of 1000 with TimeToPeak 150 and
        /// TimeToStop 400 gives msecs 1000, compPeakTime 1150 and endTime 1400. Instantaneous
        /// period, leaning depth and xiphoid are always written as "0".
        /// </summary>
        private static void AppendCompressionEventNode(this XmlElement xmlElement, XmlDocument xmlDocument, ICompressionEvent eventValue)
        {
            xmlElement.SetAttribute("type", "CprCompEvent");
            xmlElement.SetAttribute("msecs", eventValue.StartTime.ToString());
            AddParameter(xmlDocument, xmlElement, "endTime", (eventValue.StartTime + eventValue.TimeToStop).ToString());
            // The maximum depth is written twice, as compDepth and as compAbsolutePeakDepth, with
            // identical values.
            AddParameter(xmlDocument, xmlElement, "compDepth", eventValue.MaxCompressionDepth.ToString(), UnitsMM);
            AddParameter(xmlDocument, xmlElement, "compPeakTime", (eventValue.StartTime + eventValue.TimeToPeak).ToString(), UnitsMs);
            AddParameter(xmlDocument, xmlElement, "compInstantaneousPeriod", "0", UnitsMs);
            AddParameter(xmlDocument, xmlElement, "compAbsolutePeakDepth", eventValue.MaxCompressionDepth.ToString(), UnitsMM);
            AddParameter(xmlDocument, xmlElement, "compLeaningDepth", "0", UnitsMM);
            AddParameter(xmlDocument, xmlElement, "compReleaseDepth", eventValue.ReleaseDepth.ToString(), UnitsMM);
            AddParameter(xmlDocument, xmlElement, "compHandposXiphoid", "0");
            AddParameter(xmlDocument, xmlElement, "compHandposError", eventValue.HandPosition.ToString());
            // The incomplete-release flag is written as "1" or "0". The numbers on these lines use
            // the parameterless ToString, so fractional values take the current culture's decimal
            // separator.
            AddParameter(xmlDocument, xmlElement, "compIncompleteRelease", eventValue.IncompleteRelease ? "1" : "0");
            AddParameter(xmlDocument, xmlElement, "compMeanRate", eventValue.CompressionRate.ToString());
        }

        /// <summary>
        /// The end time and the peak time are both StartTime plus InflationTime, so they are always
        /// equal: a StartTime of 5000 with InflationTime 1000 gives 6000 for both. Instantaneous
        /// period and during-compression are always written as "0".
        /// </summary>
        private static void AppendVentilationEventNode(this XmlElement xmlElement, XmlDocument xmlDocument, IVentilationEvent eventValue)
        {
            xmlElement.SetAttribute("type", "CprVentEvent");
            xmlElement.SetAttribute("msecs", eventValue.StartTime.ToString());
            AddParameter(xmlDocument, xmlElement, "endTime", (eventValue.StartTime + eventValue.InflationTime).ToString());
            AddParameter(xmlDocument, xmlElement, "ventVolume", eventValue.PeakVolume.ToString(), UnitsMl);
            AddParameter(xmlDocument, xmlElement, "ventRate", eventValue.VentilationRate.ToString(), UnitsVpm);
            AddParameter(xmlDocument, xmlElement, "ventInstantaneousPeriod", "0", UnitsMs);
            AddParameter(xmlDocument, xmlElement, "ventPeakTime", (eventValue.StartTime + eventValue.InflationTime).ToString(), UnitsMs);
            AddParameter(xmlDocument, xmlElement, "ventDuringCompression", "0");
        }

        /// <summary>
        /// Inactivity gets one param only, its duration labelled in seconds, placed at its start
        /// time.
        /// </summary>
        private static void AppendInactivityEventNode(this XmlElement xmlElement, XmlDocument xmlDocument, ICompressionInactivity eventValue)
        {
            xmlElement.SetAttribute("type", "CprInactivityCPR");
            xmlElement.SetAttribute("msecs", eventValue.StartTime.ToString());
            AddParameter(xmlDocument, xmlElement, "compInactivity", eventValue.InactivityDuration.ToString(), units: UnitsSec);
        }

        /// <summary>
        /// Only the position of a shock is recorded. Its energy is always written as "0" in joules,
        /// whatever the shock event holds.
        /// </summary>
        private static void AppendShockEventNode(this XmlElement xmlElement, XmlDocument xmlDocument, IShockDeliveredEvent eventValue)
        { 
            xmlElement.SetAttribute("type", "ShockDelivered");
            xmlElement.SetAttribute("msecs", eventValue.StartTime.ToString());
            AddParameter(xmlDocument, xmlElement, "shockEnergy", "0", units: "J");
        }

        /// <summary>
        /// Placed at msecs 0, this element carries mostly fixed values, together with the manikin
        /// name, the firmware version and the compression and ventilation counts taken from the
        /// session.
        /// </summary>
        static void AppendSessionInfo(this XmlElement node, XmlDocument xmlDocument, SessionRecordingManager session)
        {
            var xmlElement = xmlDocument.CreateElement("evt");
            xmlElement.SetAttribute("type", "CprSessionInfo");
            xmlElement.SetAttribute("msecs", "0");

            var sessionModel = session.CurrentSessionData;

            AddParameter(xmlDocument, xmlElement, "cprProtocol", "5");
            AddParameter(xmlDocument, xmlElement, "manikinType", "39");
            AddParameter(xmlDocument, xmlElement, "manikinStiffness", "2");
            AddParameter(xmlDocument, xmlElement, "cprCardId", string.Empty);
            AddParameter(xmlDocument, xmlElement, "simulationType", "6");
            // LengthOfEpisode is read as milliseconds and rounded to whole seconds with ties to
            // even: 125400 ms gives 125.4, which is written as 125.
            AddParameter(xmlDocument, xmlElement, "totalTime", Math.Round(TimeSpan.FromMilliseconds(session.CurrentSessionData.EpisodeDuration.LengthOfEpisode).TotalSeconds).ToString(), UnitsSec);
            AddParameter(xmlDocument, xmlElement, "manikinName", session.ManikinInfo.ManikinName);
            AddParameter(xmlDocument, xmlElement, "students", "0");
            AddParameter(xmlDocument, xmlElement, "manikinFirmwareVersion", session.ManikinInfo.BLEAppVersion);
            AddParameter(xmlDocument, xmlElement, "manikinRfidVersion", "0");
            AddParameter(xmlDocument, xmlElement, "manikinSkillGuideVersion", "0");
            AddParameter(xmlDocument, xmlElement, "manikinCompressionCount", sessionModel.CompressionData.Count.ToString());
            AddParameter(xmlDocument, xmlElement, "manikinVentilationCount", sessionModel.VentilationData.Count.ToString());
            // The quoted separators are copied literally whatever the culture. K appends "Z" for a
            // UTC time, an offset for a local time, and nothing for an unspecified kind.
            AddParameter(xmlDocument, xmlElement, "startTime", sessionModel.FirstEventStartTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ssK"));
            AddParameter(xmlDocument, xmlElement, "waveDelay", "0", units: UnitsMs);
            // The end time is the first event's start time plus the episode length in
            // milliseconds, formatted the same way as the start time.
            AddParameter(xmlDocument, xmlElement, "endTime", sessionModel.FirstEventStartTime.AddMilliseconds(sessionModel.EpisodeDuration.LengthOfEpisode).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ssK"));

            node.AppendChild(xmlElement);
        }

        /// <summary>
        /// Placed at msecs equal to the episode length, so it sorts after every event. The
        /// thresholds (50 and 75) and the advice codes are fixed, and every other value is read
        /// from the session's score.
        /// </summary>
        static void AppendSessionScore(this XmlElement node, XmlDocument xmlDocument, SessionRecordingManager session)
        {
            var xmlElement = xmlDocument.CreateElement("evt");
            var sessionModel = session.CurrentSessionData;
            var score = sessionModel.Score;
            xmlElement.SetAttribute("type", "CprSessionScore");
            xmlElement.SetAttribute("msecs", sessionModel.EpisodeDuration.LengthOfEpisode.ToString());
            AddParameter(xmlDocument, xmlElement, "overallScore", sessionModel.Score.TotalScore.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "categoryThresholdBasic", "50", UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "categoryThresholdAdvanced", "75", UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "primaryAdvice", "4");
            AddParameter(xmlDocument, xmlElement, "secondaryAdvice", "0");
            // flowTimePercentage and compFlowtimeScoreReduction both come from
            // FlowFractionScoreReduction, so they always carry the same value.
            AddParameter(xmlDocument, xmlElement, "flowTimePercentage", score.FlowFractionScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compOverallScore", score.CompressionScore.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventOverallScore", score.VentilationScore.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "inflationTimeSlowScoreReduction", score.InflationTimeSlowScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "inflationTimeFastScoreReduction", score.InflationTimeFastScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventsPerMinuteSlowScoreReduction", score.VentsPerMinuteSlowScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventsPerMinuteFastScoreReduction", score.VentsPerMinuteFastScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compFlowtimeScoreReduction", score.FlowFractionScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compReleaseScoreReduction", score.CompReleaseReductionScore.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compDepthScoreReduction", score.CompDepthScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compDeepDepthScoreReduction", score.CompDeepDepthScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compRateLowScoreReduction", score.CompRateLowScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compRateHighScoreReduction", score.CompRateHighScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compHandposScoreReduction", score.CompHandPosScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "compCyclesScoreReduction", score.CompCyclesScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventShallowScoreReduction", score.VentShallowScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventExcessiveScoreReduction", score.VentExcessiveScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventRateLowScoreReduction", score.VentRateLowScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventRateHighScoreReduction", score.VentRateHighScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "ventCyclesScoreReduction", score.VentCyclesScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "preVentsTooFewScoreReduction", score.PreVentsTooFewScoreReduction.ToString(), UnitsPercent);
            AddParameter(xmlDocument, xmlElement, "preVentsTooManyScoreReduction", score.PreVentsTooManyScoreReduction.ToString(), UnitsPercent);
            // Written as "1" when the session has an AED or shock link and "0" otherwise.
            AddParameter(xmlDocument, xmlElement, "isScoringModeAED", session.HasAedOrShockLink ? "1" : "0");

            node.AppendChild(xmlElement);
        }

        /// <summary>
        /// Appends one "param" child carrying type and value attributes, so params appear in the
        /// order of the calls. A null or empty units value leaves out the units attribute entirely.
        /// </summary>
        private static void AddParameter(XmlDocument xmlDocument, XmlNode xmlNode, string paramType, string value, string units = null)
        {
            var paramNode = xmlDocument.CreateElement("param");
            paramNode.SetAttribute("type", paramType);
            paramNode.SetAttribute("value", value);

            if (!string.IsNullOrEmpty(units))
            {
                paramNode.SetAttribute("units", units);
            }

            xmlNode.AppendChild(paramNode);
        }

        /// <summary>
        /// Does nothing for a null score. Otherwise each subscore is 100 minus its related
        /// reductions, clamped at 0, or null when any of those reductions is missing or -1. Rate
        /// and volume subscores combine their high/low or excessive/shallow pair, and depth
        /// combines deep and shallow.
        /// </summary>
        private static void UpdateSubscore(SessionScoringModel score)
        {
            if (score == null) return;
            score.HandPositionSubscore = ReductionsToScoreOrNull(score.CompHandPosScoreReduction);

            score.VentilationRateSubscore =
                ReductionsToScoreOrNull(
                        score.VentRateHighScoreReduction,
                        score.VentRateLowScoreReduction);

            score.VentilationVolumeSubscore =
                ReductionsToScoreOrNull(
                        score.VentExcessiveScoreReduction,
                        score.VentShallowScoreReduction);

            score.CompressionReleaseSubscore = ReductionsToScoreOrNull(score.CompReleaseReductionScore);

            score.CompressionDepthSubscore =
                ReductionsToScoreOrNull(
                        score.CompDeepDepthScoreReduction,
                        score.CompDepthScoreReduction);

            score.CompressionRateSubsore =
                ReductionsToScoreOrNull(
                        score.CompRateHighScoreReduction,
                        score.CompRateLowScoreReduction);
        }

        /// <summary>
        /// Subtracts each reduction from 100 in turn, and returns null as soon as any reduction is
        /// null or -1: reductions of 10 and 5 give 85, while 10 and -1 give null. With no arguments
        /// the result is 100.
        /// </summary>
        private static int? ReductionsToScoreOrNull(params int?[] reductions)
        {
            var result = 100;
            foreach (var reduction in reductions)
            {
                if (reduction == null || reduction == -1)
                {
                    return null;
                }
                else
                {
                    result -= reduction.Value;
                }
            }

            // Only the lower bound is clamped: reductions of 30 and 80 give -10, which becomes 0.
            // A negative reduction other than -1 raises the score instead, so a single reduction
            // of -5 gives 105.
            return Math.Max(result, 0);
        }
    }
}
