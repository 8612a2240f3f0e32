/*
 * Turns one PeriShockEventInfo into the display values of a shock row: its index, the shock time
 * rounded to whole seconds as minutes and seconds, the pre- and post-shock pauses in seconds to
 * one decimal, and their sum. IsPerishockPauseGood compares that sum with
 * CprConstants.PerishockPauseThreshold.
 */
using System;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;
using TeamReporter.App.Shared.Constants;

namespace TeamReporter.App.Shared.ViewModels.Entities.SummaryModule
{
    public class ShockEntityViewModel : BaseViewModel
    {
        private int _index;
        private string _initialTime;
        private double _preshockPause;
        private double _postshockPause;
        private double _perishockPause;

        public int Index
        {
            get => _index;
            set
            {
                if (_index == value) return;
                _index = value;
                OnPropertyChanged(nameof(Index));
            }
        }

        public string InitialTime
        {
            get => _initialTime;
            set
            {
                if (string.Equals(_initialTime, value, StringComparison.Ordinal)) return;
                _initialTime = value;
                OnPropertyChanged(nameof(InitialTime));
            }
        }

        public double PreshockPause
        {
            get => _preshockPause;
            set
            {
                if (_preshockPause == value) return;
                _preshockPause = value;
                OnPropertyChanged(nameof(PreshockPause));
            }
        }

        public double PostshockPause
        {
            get => _postshockPause;
            set
            {
                if (_postshockPause == value) return;
                _postshockPause = value;
                OnPropertyChanged(nameof(PostshockPause));
            }
        }

        public double PerishockPause
        {
            get => _perishockPause;
            set
            {
                if (_perishockPause == value) return;
                _perishockPause = value;
                // IsPerishockPauseGood has no field of its own, so it is notified here whenever
                // the pause changes; the field is already updated, so a binding that reads it gets
                // the new result.
                OnPropertyChanged(nameof(IsPerishockPauseGood));
                OnPropertyChanged(nameof(PerishockPause));
            }
        }

        /// <summary>
        /// A pause equal to the threshold counts as good.
        /// </summary>
        public bool IsPerishockPauseGood => PerishockPause <= CprConstants.PerishockPauseThreshold;

        public ShockEntityViewModel(PeriShockEventInfo shock, int index = 0)
        {
            Index = index;

            // The milliseconds are rounded to whole seconds with Math.Round's default to-even
            // rule, for example 65600 ms gives 66 s and "1:06", and 64500 ms gives 64 s.
            var initialTimeSpan = TimeSpan.FromSeconds(Math.Round(TimeSpan.FromMilliseconds(shock.ShockTime).TotalSeconds));
            InitialTime = initialTimeSpan.ToString(@"m\:ss");

            // For example 2345 ms becomes 2.345 s and then 2.3.
            PreshockPause = Math.Round(TimeSpan.FromMilliseconds(shock.PreShockPause).TotalSeconds, 1);
            PostshockPause = Math.Round(TimeSpan.FromMilliseconds(shock.PostShockPause).TotalSeconds, 1);

            // The sum uses the values already rounded, for example 2.3 + 4.1 gives 6.4.
            PerishockPause = PreshockPause + PostshockPause;
        }
    }
}
