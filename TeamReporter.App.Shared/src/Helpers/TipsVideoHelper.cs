using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using Xamarin.Essentials;

namespace TeamReporter.App.Shared.Helpers
{
    /// <summary>
    /// Builds the highlight video of a session with ffmpeg. Its timeline matches the one
    /// SummaryVideoNewPage lays the tips on: a 5 s opening card, then every tip back to back, each
    /// as long as its Duration (an inactivity tip over 10 s is cut to 12 s).
    /// </summary>
    public static class TipsVideoHelper
    {
        private const string HighlightsSuffix = "_highlights";
        private const int OpeningDuration = 5;

        private const string InfoColor = "black";
        private const string GoodColor = "#FF14892F";
        private const string BadColor = "#FFC45402";

        /// <summary>
        /// The highlight video sits next to its session video: video_1.mp4 gives
        /// video_1_highlights.mp4.
        /// </summary>
        public static string ToHighlightsPath(string videoPath)
        {
            var folder = Path.GetDirectoryName(videoPath) ?? string.Empty;
            var name = Path.GetFileNameWithoutExtension(videoPath);
            return Path.Combine(folder, $"{name}{HighlightsSuffix}.mp4");
        }

        /// <summary>
        /// Writes the highlight video to ToHighlightsPath(videoFilePath) and returns the
        /// intermediate files, which the caller may delete.
        /// </summary>
        public static List<string> ProcessTipsToVideo(string videoName, string videoFilePath, IList<TipModel> tips)
        {
            var temporaryFiles = new List<string>();
            var parts = new List<string>();
            var font = GetFontFile();

            string NextFile(string kind)
            {
                var file = Path.Combine(FileSystem.CacheDirectory, $"{videoName}_{temporaryFiles.Count}_{kind}.ts");
                temporaryFiles.Add(file);
                return file;
            }

            var opening = NextFile("text");
            FFMpegHelper.TextOnBackground(Escape(SummaryResource.SummaryVideoInitialMessage), font, InfoColor, OpeningDuration, opening);
            parts.Add(opening);

            foreach (var tip in tips ?? new List<TipModel>())
            {
                var duration = tip.HasInactivity && tip.Duration > 10 ? 12 : tip.Duration;
                var color = GetColor(tip.MessageType);

                if (tip.IsVideoTip)
                {
                    var cut = NextFile("cut");
                    FFMpegHelper.Cut((int)Math.Max(0, tip.StartTimeStamp), duration, videoFilePath, cut);
                    var subs = NextFile("subs");
                    FFMpegHelper.Subs(Escape(tip.Message), font, color, duration, cut, subs);
                    parts.Add(subs);
                }
                else if (tip.MessageType == TipMessageType.Results)
                {
                    var totalScore = SessionRecordingManager.Selected.CurrentSessionStatistic?.SummaryStatisticTotalScore;
                    var results = NextFile("results");
                    FFMpegHelper.ResultsOnBackground(totalScore?.CprScore ?? 0, Escape(SummaryResource.CPRScoreLabel),
                        totalScore?.FlowFraction ?? 0, Escape(SummaryResource.FlowFractionLabel), font, font, duration, results);
                    parts.Add(results);
                }
                else
                {
                    var text = NextFile("text");
                    FFMpegHelper.TextOnBackground(Escape(tip.Message), font, color, duration, text);
                    parts.Add(text);
                }
            }

            var highlightsPath = ToHighlightsPath(videoFilePath);
            if (File.Exists(highlightsPath))
            {
                File.Delete(highlightsPath);
            }

            FFMpegHelper.Concat(parts, highlightsPath);

            if (!File.Exists(highlightsPath))
            {
                throw new FileNotFoundException(SummaryResource.VideoProcessingErrorProcessing, highlightsPath);
            }

            return temporaryFiles;
        }

        private static string GetColor(TipMessageType messageType)
        {
            switch (messageType)
            {
                case TipMessageType.Good:
                    return GoodColor.ToFFMpegColor();
                case TipMessageType.Bad:
                    return BadColor.ToFFMpegColor();
                default:
                    return InfoColor;
            }
        }

        /// <summary>
        /// Korean and Japanese need the Noto fonts that cover their script, as the chart styles
        /// do; other languages use Lato.
        /// </summary>
        private static string GetFontFile()
        {
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language.Equals("ko", StringComparison.OrdinalIgnoreCase))
            {
                return FFMpegHelper.CopyToCache("TeamReporter.App.Shared.Resources.SummaryModule.NotoSansKR-Bold.otf", "videofont.otf");
            }

            if (language.Equals("ja", StringComparison.OrdinalIgnoreCase))
            {
                return FFMpegHelper.CopyToCache("TeamReporter.App.Shared.Resources.SummaryModule.NotoSansJP-Bold.otf", "videofont.otf");
            }

            return FFMpegHelper.CopyToCache("TeamReporter.App.Shared.Resources.Fonts.Lato-Regular.ttf", "videofont.ttf");
        }

        /// <summary>
        /// drawtext takes the text between single quotes, so a quote becomes a typographic one,
        /// and the colon, which separates the filter's options, is escaped.
        /// </summary>
        private static string Escape(string text)
        {
            return (text ?? string.Empty)
                .Replace("'", "\u2019")
                .Replace(":", "\\:");
        }
    }
}
