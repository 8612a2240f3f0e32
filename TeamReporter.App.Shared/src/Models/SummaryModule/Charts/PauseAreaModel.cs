/*
 * Chart area for a pause, holding its length in seconds and, for a pause around a shock, the shock
 * time and the seconds before and after it. Each property raises OnPropertyChanged only when its
 * value really changes, so bound views refresh only on real edits. The constructor derives all
 * durations from the range it is given. Changing From, To or ShockTime later does not update the
 * durations; CalculateShockPauses must be called to refresh the shock split.
 */
using System;
using Zalrevel.Life.Charts;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts
{
    public class PauseAreaModel : AxisArea
    {
        private bool isGood;
        private bool isShockPause;
        private DateTime shockTime;
        private double preshockDurationInSec;
        private double postshockDurationInSec;
        private double durationInSec;

        /// <summary>
        /// Same pattern as the other setters: an equal value returns early and raises no change
        /// event.
        /// </summary>
        public bool IsGood
        {
            get => isGood;
            set
            {
                if (isGood == value)
                {
                    return;
                }

                isGood = value;
                OnPropertyChanged(nameof(IsGood));
            }
        }

        public bool IsShockPause
        {
            get => isShockPause;
            set
            {
                if (isShockPause == value)
                {
                    return;
                }

                isShockPause = value;
                OnPropertyChanged(nameof(IsShockPause));
            }
        }

        public DateTime ShockTime
        {
            get => shockTime;
            set
            {
                if (shockTime.Equals(value))
                {
                    return;
                }

                shockTime = value;
                OnPropertyChanged(nameof(ShockTime));
            }
        }

        public double PreshockDurationInSec
        {
            get => preshockDurationInSec;
            set
            {
                if (preshockDurationInSec == value)
                {
                    return;
                }

                preshockDurationInSec = value;
                OnPropertyChanged(nameof(PreshockDurationInSec));
            }
        }

        public double PostshockDurationInSec
        {
            get => postshockDurationInSec;
            set
            {
                if (postshockDurationInSec == value)
                {
                    return;
                }

                postshockDurationInSec = value;
                OnPropertyChanged(nameof(PostshockDurationInSec));
            }
        }

        public double DurationInSec
        {
            get => durationInSec;
            set
            {
                if (durationInSec == value)
                {
                    return;
                }

                durationInSec = value;
                OnPropertyChanged(nameof(DurationInSec));
            }
        }

        /// <summary>
        /// shockTime defaults to the zero DateTime and is stored only when isShockPause is true;
        /// otherwise the shock properties keep their zero defaults.
        /// </summary>
        public PauseAreaModel(DateTime from, DateTime to, bool isGood, bool isShockPause = false,
            DateTime shockTime = new DateTime()) : base(from, to)
        {
            IsGood = isGood;
            IsShockPause = isShockPause;
            From = from;
            To = to;
            // Example: From 10:00:00.00 and To 10:00:07.46 give 7.46 s, which rounds to 7.5.
            DurationInSec = Math.Round((To - From).TotalSeconds, 1);
            // Pre and post durations add up to DurationInSec only up to rounding. A ShockTime
            // before From gives a negative pre-shock value.
            if (IsShockPause)
            {
                ShockTime = shockTime;
                PreshockDurationInSec = Math.Round((ShockTime - From).TotalSeconds , 1);
                PostshockDurationInSec = Math.Round((To - ShockTime).TotalSeconds , 1);
            }
        }

        /// <summary>
        /// Recomputes the split from the current ShockTime, From and To, whatever IsShockPause
        /// holds, using the same one-decimal rounding as the constructor.
        /// </summary>
        public void CalculateShockPauses()
        {
            PreshockDurationInSec = Math.Round((ShockTime - From).TotalSeconds, 1);
            PostshockDurationInSec = Math.Round((To - ShockTime).TotalSeconds, 1);
        }
    }
}
