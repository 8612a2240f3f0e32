using System;

namespace TeamReporter.App.Shared.ViewModels.SetupCameraModule
{
    public partial class SetupCameraViewModel
    {
        /// <summary>
        /// The countdown sound starts with the last three seconds.
        /// </summary>
        private static readonly TimeSpan CountdownSoundStart = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Runs once a second while the countdown is shown. The tick that reaches zero ends the
        /// countdown with the result true, as a skip does, so the recording starts.
        /// </summary>
        private void CountdownSessionCallback()
        {
            CountdownTimerCounter -= TimeSpan.FromSeconds(1);
            CountdownTimerText = CountdownTimerCounter.TotalSeconds.ToString();

            if (CountdownTimerCounter == CountdownSoundStart)
            {
                countDownAudio.Play();
            }

            if (CountdownTimerCounter <= TimeSpan.Zero)
            {
                countdownTimer.StopTimerWithResult(true);
            }
        }
    }
}
