using System.Collections.Generic;
using System.Diagnostics;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Components.SetupCameraModule;
using Xamarin.Forms;

namespace TeamReporter.App.Linux
{
    /// <summary>
    /// Stand-in of the camera renderer of CameraView: it takes each CameraView of a page the app
    /// shows, as a renderer would, and fills its recording actions. While recording runs, Debian's
    /// ffmpeg records a test pattern (with a silent sound track, as a phone records sound) in real
    /// time into the file that CameraSettings names in the local files folder.
    /// </summary>
    public class CameraViewRecorder
    {
        private static readonly List<CameraViewRecorder> recording = new List<CameraViewRecorder>();

        private readonly CameraView view;
        private readonly IDeviceStorageService storage;
        private Process ffmpeg;

        private CameraViewRecorder(CameraView view, IDeviceStorageService storage)
        {
            this.view = view;
            this.storage = storage;
            view.StartRecordingRequested = StartRecording;
            view.StopRecordingRequested = StopRecording;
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
                storage.GetLocalFilePath(view.CameraSettings.VideoFileName)
            })
            {
                startInfo.ArgumentList.Add(argument);
            }

            ffmpeg = Process.Start(startInfo);
            recording.Add(this);
        }

        /// <summary>
        /// Asks ffmpeg to finish (its `q` key) and waits until the file is complete, so the page
        /// goes on with a whole video.
        /// </summary>
        private void StopRecording()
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
    }
}
