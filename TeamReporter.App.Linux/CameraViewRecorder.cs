using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TeamReporter.App.Linux.Services;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Components.SetupCameraModule;
using Xamarin.Forms;

namespace TeamReporter.App.Linux
{
    /// <summary>
    /// Stand-in of the camera renderer of CameraView: it takes each CameraView of a page the app
    /// shows, as a renderer would, and fills its recording actions. While recording runs, Debian's
    /// ffmpeg records a test pattern (with a silent sound track, as a phone records sound) in real
    /// time into the file that CameraSettings names in the local files folder. A pause ends the
    /// part recorded so far, the resume records the next part, and the stop joins the parts.
    /// </summary>
    public class CameraViewRecorder
    {
        private static readonly List<CameraViewRecorder> recording = new List<CameraViewRecorder>();

        private readonly CameraView view;
        private readonly IDeviceStorageService storage;
        private readonly List<string> parts = new List<string>();
        private Process ffmpeg;

        private CameraViewRecorder(CameraView view, IDeviceStorageService storage)
        {
            this.view = view;
            this.storage = storage;
            view.StartRecordingRequested = StartRecording;
            view.StopRecordingRequested = StopRecording;
            view.PauseRecordingRequested = EndPart;
            view.ResumeRecordingRequested = ResumeRecording;
        }

        public static void Register(Application app, IDeviceStorageService storage)
        {
            app.PageAppearing += (sender, page) => Attach(page, storage);
        }

        /// <summary>
        /// Ends every recording still running, so no ffmpeg outlives the app.
        /// </summary>
        public static void StopAll()
        {
            foreach (var recorder in recording.ToArray())
            {
                recorder.StopRecording();
            }
        }

        private static void Attach(Element element, IDeviceStorageService storage)
        {
            if (element is CameraView view && view.StartRecordingRequested == null)
            {
                new CameraViewRecorder(view, storage);
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Attach(child, storage);
            }
        }

        private void StartRecording()
        {
            if (ffmpeg != null)
            {
                return;
            }

            parts.Clear();
            Record(storage.GetLocalFilePath(view.CameraSettings.VideoFileName));
        }

        private void ResumeRecording()
        {
            if (ffmpeg != null || parts.Count == 0)
            {
                return;
            }

            Record($"{parts[0]}.{parts.Count}.mp4");
        }

        private void Record(string file)
        {
            var startInfo = new ProcessStartInfo("ffmpeg")
            {
                UseShellExecute = false,
                RedirectStandardInput = true
            };

            foreach (var argument in new[]
            {
                "-y", "-hide_banner", "-loglevel", "error", "-nostats",
                "-re", "-f", "lavfi", "-i", "testsrc=size=1280x720:rate=30",
                "-re", "-f", "lavfi", "-i", "anullsrc=channel_layout=mono:sample_rate=44100",
                "-c:v", "libx264", "-preset", "ultrafast", "-pix_fmt", "yuv420p", "-c:a", "aac",
                file
            })
            {
                startInfo.ArgumentList.Add(argument);
            }

            ffmpeg = Process.Start(startInfo);
            parts.Add(file);
            recording.Add(this);
        }

        private void StopRecording()
        {
            EndPart();
            if (parts.Count > 1)
            {
                JoinParts();
            }

            parts.Clear();
        }

        /// <summary>
        /// Asks ffmpeg to finish (its `q` key) and waits until the file is complete, so the page
        /// goes on with a whole video.
        /// </summary>
        private void EndPart()
        {
            if (ffmpeg == null)
            {
                return;
            }

            if (!ffmpeg.HasExited)
            {
                ffmpeg.StandardInput.Write('q');
                ffmpeg.StandardInput.Close();
            }

            if (!ffmpeg.WaitForExit(10000))
            {
                ffmpeg.Kill();
            }

            ffmpeg.Dispose();
            ffmpeg = null;
            recording.Remove(this);
        }

        /// <summary>
        /// The parts, one after another without the paused time, become the video file.
        /// </summary>
        private void JoinParts()
        {
            var video = parts[0];
            var list = video + ".parts.txt";
            var joined = video + ".joined.mp4";
            File.WriteAllLines(list, parts.Select(part => $"file '{part}'"));

            new FFmpegKitService().Execute($"-y -hide_banner -loglevel error -f concat -safe 0 -i \"{list}\" -c copy \"{joined}\"");

            File.Move(joined, video, true);
            File.Delete(list);
            parts.Skip(1).ToList().ForEach(File.Delete);
        }
    }
}
