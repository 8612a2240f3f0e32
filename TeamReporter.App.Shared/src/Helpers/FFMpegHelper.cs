/*
 * Assembles ffmpeg command lines as strings and runs each one through the IFFmpegKitService
 * resolved from the app container when the class is first used. The shared constants set the
 * codec, preset, bitrates and frame rate for the re-encoding commands, and most of them write
 * MPEG-TS clips that Combine or Concat can later join. Every command except Info first calls
 * IgnoreSignal on the service. File paths go into the commands without quoting or escaping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Microsoft.AppCenter.Crashes;
using TeamReporter.App.Shared.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Helpers
{
    public static partial class FFMpegHelper
    {
        /// <summary>
        /// Resolved in the static initializer, so App.Container must already be built before any
        /// member of this class is first used; a failed resolve surfaces as a
        /// TypeInitializationException.
        /// </summary>
        private static IFFmpegKitService ffmpeg =
            App.Container.Resolve<IFFmpegKitService>();

        /// <summary>
        /// Row font size for TextOnBackground; FontSizeJP replaces it when the current UI language
        /// is Japanese.
        /// </summary>
        public const int FontSize = 60;
        public const int FontSizeJP = 50;
        /// <summary>
        /// Row width that TextOnBackground passes to SplitTextByMaxWidth; ResultsOnBackground also
        /// uses its value 40 as the x offset of the percent sign when the second value is from 10
        /// to 99.
        /// </summary>
        public const int MaxCharInRow = 40;
        public const string FontColor = "white";
        public const string Bitrate = "1997K";
        public const string AudioBitrate = "41K";
        public const string FrameRate = "30";
        public const string Speed = "ultrafast";

        /// <summary>
        /// Replace swaps the "#FF" prefix of an opaque ARGB hex for ffmpeg's 0x form, so
        /// "#FF336699" becomes "0x336699"; a value without "#FF", such as "#80336699", comes back
        /// unchanged.
        /// </summary>
        public static string ToFFMpegColor(this string color)
        {
            return color.Replace("#FF", "0x");
        }

        public static string Codec()
        {
            return "mpeg4";
        }

        /// <summary>
        /// Used for both -pix_fmt and the overlay format in the caption filters; Android gets the
        /// full-range yuvj420p and other platforms get yuv420p.
        /// </summary>
        public static string Format()
        {
            if (Device.RuntimePlatform == Device.Android) 
                return "yuvj420p";
            else
                return "yuv420p";
        }

        /// <summary>
        /// Passes an input and no output, so ffmpeg only reads the file; unlike the other commands
        /// it skips IgnoreSignal.
        /// </summary>
        public static void Info(string file)
        {
            var command = $"-i {file}";
            
            ffmpeg.Execute(command);
        }

        public static void Combine(
            IEnumerable<string> files,
            string result)
        {
            ffmpeg.IgnoreSignal();
            
            // The concat protocol joins the inputs byte by byte and -c copy re-encodes nothing, so
            // the parts must share codecs and suit byte joining, as MPEG-TS clips do. For a.ts and
            // b.ts the input becomes "concat:a.ts|b.ts". The aac_adtstoasc filter converts ADTS
            // AAC for containers such as MP4 that need it.
            var command =
                "-y -i \"concat:" +
                $"{string.Join("|", files)}" +
                "\" " +
                $"-c copy -bsf:a aac_adtstoasc " +
                $"{result}";

            ffmpeg.Execute(command);
        }

        public static void Concat(
            IEnumerable<string> files,
            string result)
        {
            ffmpeg.IgnoreSignal();

            // files is enumerated three times, here, in the filter text and by Count(), so it must
            // yield the same items in the same order each time.
            var inputs = string.Join(
                " ",
                files.Select(a => $"-i {a}")
            );

            // For two files this yields "[0:v:0][0:a:0][1:v:0][1:a:0]" followed by concat=n=2, so
            // every input needs a video and an audio stream or the filter graph fails.
            var filtercomplex = string.Join(
                string.Empty,
                files.Select(
                    (a, i) => $"[{i}:v:0][{i}:a:0]"
                )
            );

            var command =
                $"-y {inputs} -filter_complex " +
                $"\"{filtercomplex}" +
                $"concat=n={ files.Count() }:v=1:a=1" +
                $"[outv][outa]\" " +
                $"-map \"[outv]\" " +
                $"-map \"[outa]\" " +
                $"-c:v {Codec()} -preset {Speed} -b:v {Bitrate} -r {FrameRate} -pix_fmt {Format()} " +
                $"-c:a aac -b:a {AudioBitrate} " +
                $"{result}";
            
            ffmpeg.Execute(command);
        }

        public static void Convert(string file, string result)
        {
            if (File.Exists(result))
                File.Delete(result);

            ffmpeg.IgnoreSignal();

            // Scales to fit inside 1280x720 with the aspect kept, then pads to center. A 640x480
            // input scales to 960x720 and gets 160 pixels of padding on each side, while 1920x1080
            // simply becomes 1280x720. The literal preset, bitrates and rate match the constants.
            var command =
                $"-y -i {file} " +
				$"-vf \"scale=1280:720:force_original_aspect_ratio=decrease,pad=1280:720:(ow-iw)/2:(oh-ih)/2,setsar=1\" " +
				$"-c:v {Codec()} -preset ultrafast -b:v 1997K -r 30 -pix_fmt {Format()} -c:a aac -b:a 41K -f mpegts " +
				$"{result}";
            
            ffmpeg.Execute(command);
        }

        /// <summary>
        /// Burns a caption bottom-centered in a box filled with color, fading it through the alpha
        /// channel, then overlays that layer on input 0 and re-encodes to MPEG-TS. text is placed
        /// in single quotes with no escaping, and color must be a value ffmpeg accepts, such as the
        /// 0x form from ToFFMpegColor.
        /// </summary>
        public static void Subs(
            string text,
            string font,
            string color,
            int duration,
            string file,
            string result)
        {
            // This command has no -y, so removing an existing result first is what lets ffmpeg
            // write it without an overwrite prompt.
            if (File.Exists(result))
                File.Delete(result);

            ffmpeg.IgnoreSignal();
            
            // With duration 5 the caption is drawn from t=1 to t=5, the fade-in runs from 1 to 2
            // seconds, and the fade-out starts at t=5.
            var command =
                $"-i {file} " +
                $"-filter_complex \"" +
                $"drawtext=" +
                $"fontfile={font}:" +
                $"text ='{text}':" +
                $"x=(w/2-text_w/2):" +
                $"y=(h-text_h-10):" +
                $"fontsize=35:" +
                $"fontcolor=white:box=1:" +
                $"boxcolor={color}@1.0: " +
                $"boxborderw=10:" +
                $"enable='between(t,1,{duration})'," +
                
                $"fade=t=in:start_time=1:d=1:alpha=1," +
                $"fade=t=out:start_time={duration}:d=1:alpha=1" +
    
                $"[fg];" +
                $"[0][fg]overlay=format=auto,format={Format()}" +
                $"\" " +
            
                $"-c:v {Codec()} -preset {Speed} -b:v {Bitrate} -r {FrameRate} -pix_fmt {Format()} " +
                $"-c:a aac -b:a {AudioBitrate} " +
                $"-f mpegts {result}";
            
            ffmpeg.Execute(command);
        }

        /// <summary>
        /// Same caption and encoding as Subs, but drawn from t=0 to duration with no fade steps.
        /// </summary>
        public static void SubsNoFade(
            string text,
            string font,
            string color,
            int duration,
            string file,
            string result)
        {
            if (File.Exists(result))
                File.Delete(result);

            ffmpeg.IgnoreSignal();
            
            var command =
                $"-i {file} " +
                $"-filter_complex \"" +
                $"drawtext=" +
                $"fontfile={font}:" +
                $"text ='{text}':" +
                $"x=(w/2-text_w/2):" +
                $"y=(h-text_h-10):" +
                $"fontsize=35:" +
                $"fontcolor=white:box=1:" +
                $"boxcolor={color}@1.0: " +
                $"boxborderw=10:" +
                $"enable='between(t,0,{duration})'" +
    
                $"[fg];" +
                $"[0][fg]overlay=format=auto,format={Format()}" +
                $"\" " +
            
                $"-c:v {Codec()} -preset {Speed} -b:v {Bitrate} -r {FrameRate} -pix_fmt {Format()} " +
                $"-c:a aac -b:a {AudioBitrate} " +
                $"-f mpegts {result}";
            
            ffmpeg.Execute(command);
        }

        /// <summary>
        /// Extracts duration seconds starting at start seconds into an MPEG-TS file. Android copies
        /// the streams untouched, while other platforms re-encode with the same scaling and padding
        /// as Convert.
        /// </summary>
        public static void Cut(
            int start,
            int duration,
            string file,
            string result)
        {
            if (File.Exists(result))
                File.Delete(result);

            ffmpeg.IgnoreSignal();

            // The hh\:mm\:ss format renders only the hours component, so 75 becomes "00:01:15" but
            // 90000 (one day and one hour) becomes "01:00:00".
            var s = TimeSpan.FromSeconds(start).ToString(@"hh\:mm\:ss");
            var d = TimeSpan.FromSeconds(duration).ToString(@"hh\:mm\:ss");

            var command = string.Empty;

            // The Android copy keeps the source codecs; -avoid_negative_ts make_zero shifts
            // timestamps to start at zero, and +genpts regenerates missing presentation
            // timestamps.
            if (Device.RuntimePlatform == Device.Android)
                command =
                    $"-i {file} " +
                    $"-ss {s} " +
                    $"-t {d} " +
                    $"-c copy " +
                    $"-avoid_negative_ts make_zero " +
                    $"-fflags +genpts " +
                    $"-f mpegts " +
                    $"{result}";
            else
                command =
                    $"-i {file} " +
					$"-ss {s} " +
					$"-t {d} " +
					$"-vf \"scale=1280:720:force_original_aspect_ratio=decrease,pad=1280:720:(ow-iw)/2:(oh-ih)/2,setsar=1\" " +
					$"-c:v {Codec()} -preset ultrafast -b:v 1997K -r 30 -pix_fmt {Format()} " +
					$"-c:a aac -b:a 41K " +
					$"-f mpegts {result}";
            
            ffmpeg.Execute(command);
        }

        /// <summary>
        /// Renders text as centered white rows over a solid color 1280x720 frame with silent stereo
        /// audio and writes it as MPEG-TS; on Android the clip is always one second long.
        /// </summary>
        public static void TextOnBackground(
            string text,
            string font,
            string color,
            int duration,
            string result)
        {
            ffmpeg.IgnoreSignal();
            
            if (Device.RuntimePlatform == Device.Android) duration = 1;

            var texts = SplitTextByMaxWidth(text, MaxCharInRow);

            var textfilter = string.Empty;

            // Row offsets are multiples of this 25-pixel step around h/2. On a 720-pixel frame,
            // two rows land at y=310 and y=385, and three rows at 285, 360 and 435.
            var step = "25";

            var fSize = FontSize;
            // A Japanese UI gets the smaller FontSizeJP, 50 instead of 60.
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("ja", StringComparison.OrdinalIgnoreCase)) 
                fSize = FontSizeJP;

            switch (texts.Count)
            {
                case 1:
                    textfilter =
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[0]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-{step})" +
                        ":x=(w/2-text_w/2)";
                    break;
                case 2:
                    textfilter =
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[0]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-2*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[1]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2+{step})" +
                        ":x=(w/2-text_w/2)";
                    break;

                case 3:
                    textfilter =
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[0]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-3*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[1]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=h/2" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[2]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2+3*{step})" +
                        ":x=(w/2-text_w/2)";
                    break;

                case 4:
                    textfilter =
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[0]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-5*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[1]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-2*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[2]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2+{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[3]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={FontSize}:" +
                        $"y=(h/2+4*{step})" +
                        ":x=(w/2-text_w/2)";
                    break;
                
                // Five or more rows end up here, and only the first five are drawn, at y=210, 285,
                // 360, 435 and 510 on a 720-pixel frame.
                default:
                    textfilter =
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[0]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-6*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[1]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2-3*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[2]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=h/2" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[3]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2+3*{step})" +
                        ":x=(w/2-text_w/2)," +
                        $"drawtext=fontfile={font}:" +
                        $"text ='{texts[4]}':" +
                        $"fontcolor = {FontColor}@1.0:" +
                        $"fontsize={fSize}:" +
                        $"y=(h/2+6*{step})" +
                        ":x=(w/2-text_w/2)";
                    break;
            }

            // testsrc supplies 1280x720 frames that drawbox with t=fill paints over completely in
            // color. anullsrc supplies silent audio, and -map takes video from input 0 and audio
            // from input 1. Output runs at 2 frames per second, and -y overwrites the result
            // without a prior delete.
            var command =
                $"-y -f lavfi -i testsrc=duration={duration}:size=1280x720:rate={FrameRate} " +
                $"-f lavfi -i anullsrc=channel_layout=stereo:sample_rate={AudioBitrate} " +
                $"-ss 0 -t {duration} -filter_complex \"drawbox=color={color}:t=fill," +
                $"{textfilter}\" -c:v {Codec()} -preset {Speed} -b:v {Bitrate} " +
                $"-r 2 -pix_fmt {Format()} " +
                $"-c:a aac -b:a {AudioBitrate} -map 0:v -map 1:a -f mpegts {result}";
            
            ffmpeg.Execute(command);
        }

        /// <summary>
        /// Draws two numbers side by side, split by a thin bar, with a percent sign after the
        /// second. Each label is wrapped into 18-character rows under its number, on black, for
        /// duration seconds. Any failure is reported to App Center with the inputs attached and
        /// then rethrown.
        /// </summary>
        public static void ResultsOnBackground(
            int value1,
            string text1,
            int value2,
            string text2,
            string veryThinFont,
            string thinFont,
            int duration,
            string result)
        {
            try
            {
                ffmpeg.IgnoreSignal();
                
                if (Device.RuntimePlatform == Device.Android)
                {
                    duration = 1;
                }
                else
                {
                    // Off Android, a zero or negative duration falls back to 3 seconds.
                    duration = duration <= 0 ? 3 : duration;
                }
            
                var maxCharsInRow = 18; // hardcoded, calculated to fit results screen
                var maxCharsInRowHalf = maxCharsInRow / 2;

                // Offsets come from comparing each value with 9. A value1 of 42 gives 150, so its
                // number is centered at x=490 on a 1280-pixel frame; values of 9 or less give 100,
                // and values of 100 or more give 220.
                var textPosX = value1 > maxCharsInRowHalf 
                    ? value1 < 100 ? 150 : 220
                    : 100;

                
                // A value2 of 85 gives textPosX2 250 and a percent offset of 40, so the number is
                // centered at x=790 and the sign starts at x=915. A value2 of 5 gives 215 and 0,
                // which puts the sign at x=840.
                var textPosX2 = value2 > maxCharsInRowHalf
                    ? value2 < 100 ? 250 : 300
                    : 215;

                var percentageSymPosX = value2 > maxCharsInRowHalf
                    ? value2 < 100 ? MaxCharInRow : 90
                    : 0;
            
                var texts1 = SplitTextByMaxWidth(text1, maxCharsInRow);
                var texts2 = SplitTextByMaxWidth(text2, maxCharsInRow);

                var filter =
                    $"drawtext=fontfile={thinFont}:" +
                    $"text ='{value1}':" +
                    $"fontcolor = {FontColor}@1.0:" +
                    $"fontsize={200}" +
                    $":y=(h/2-text_h/2-15)" +
                    $":x=(w/2-{textPosX}-text_w/2)";

                filter += $",drawtext=fontfile={veryThinFont}:" +
                          $"text ='|':" +
                          $"fontcolor = white@1.0:" +
                          $"fontsize={150}" +
                          $":y=(h/2-text_h/2)" +
                          $":x=(w/2-text_w/2)";

                filter += $",drawtext=fontfile={thinFont}:" +
                          $"text ='{value2}':" +
                          $"fontcolor = {FontColor}@1.0:" +
                          $"fontsize={200}" +
                          $":y=(h/2-text_h/2-15)" +
                          $":x=(w/2+{textPosX2}-text_w/2-100)";

                // expansion=none makes drawtext print % literally instead of starting an expansion
                // sequence; the label rows below set it too.
                filter += $",drawtext=fontfile={thinFont}:" +
                          $"text ='%':" +
                          $"fontcolor = {FontColor}@1.0:" +
                          $"expansion=none:" +
                          $"fontsize={70}" +
                          $":y=(h/2+text_h/2-15)" +
                          $":x=(w/2+{textPosX2}+{percentageSymPosX}-15)";

                // Label rows start 80 pixels below the middle and step down 30 pixels each, so row
                // index 2 sits at y=h/2+140.
                for (var i = 0; i < texts1.Count(); i++)
                {
                    filter += $",drawtext=fontfile={thinFont}:" +
                              $"text ='{texts1[i]}':" +
                              $"fontcolor = {FontColor}@1.0:" +
                              $"expansion=none:" +
                              $"fontsize={25}" +
                              $":y=(h/2+80+30*{i})" +
                              $":x=(w/2-{textPosX}-text_w/2)";
                }

                for (var i = 0; i < texts2.Count(); i++)
                {
                    // Second-label rows are centered 80 pixels left of textPosX2, at w/2+170 when
                    // textPosX2 is 250.
                    filter += $",drawtext=fontfile={thinFont}:" +
                              $"text ='{texts2[i]}':" +
                              $"fontcolor = {FontColor}@1.0:" +
                              $"expansion=none:" +
                              $"fontsize={25}" +
                              $":y=(h/2+80+30*{i})" +
                              $":x=(w/2+{textPosX2 - 80}-text_w/2)";
                }

                var command =
                    $"-y -f lavfi -i testsrc=duration={duration}:size=1280x720:rate={FrameRate} " +
                    $"-f lavfi -i anullsrc=channel_layout=stereo:sample_rate={AudioBitrate} " +
                    $"-ss 0 -t {duration} -filter_complex \"drawbox=color=black:t=fill," +
                    $"{filter}\" -c:v {Codec()} -preset {Speed} -b:v {Bitrate} " +
                    $"-r 2 -pix_fmt {Format()} " +
                    $"-c:a aac -b:a {AudioBitrate} -map 0:v -map 1:a -f mpegts {result}";
            
                ffmpeg.Execute(command);
            }
            catch (Exception e)
            {
                // The four inputs are attached to the App Center error report before throw
                // rethrows the original exception.
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("Text1", text1);
                dict.Add("TotalScore", value1.ToString());
                dict.Add("Text2", text2);
                dict.Add("FlowFraction", value2.ToString());

                Crashes.TrackError(e, dict);
                
                throw;
            }
        }

        /// <summary>
        /// Copies the embedded resource named from, out of this class's assembly, to the file to
        /// inside the app cache folder, replacing any existing file, and returns the full path.
        /// </summary>
        public static string CopyToCache(string from, string to)
        {
            string file = Path.Combine(FileSystem.CacheDirectory, to);

            if (File.Exists(file))
                File.Delete(file);

            var assembly = Assembly.GetExecutingAssembly();

            // If no resource has that name, the stream is null and CopyTo throws a
            // NullReferenceException after the old cache file has already been deleted.
            using (var source = assembly.GetManifestResourceStream(from))
            {
                using (var destination = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    source.CopyTo(destination);
                }
            }

            return file;
        }
    }
}
