/*
 * Turns a QCPR summary model into bindable values for a summary screen. The constructor copies the
 * pauses, session duration, hands-on percentage and longest pause, and wraps each shock in a
 * numbered ShockEntityViewModel. Each pause getter looks up the first PauseModel of its PauseType
 * in Pauses and derives a raw value, a seconds string or a percentage of TotalSessionDuration on
 * every read, with nothing cached. The input setters raise change notifications for the properties
 * derived from them so bound views re-read those values. OtherPausesPercent reads the other
 * percentages and the hands-on share, so it depends on every input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.ViewModels.Entities.SummaryModule;

namespace TeamReporter.App.Shared.ViewModels.SummaryModule
{
    public partial class QCPRScoreViewModel : BaseViewModel
    {
        #region Constructors

        public QCPRScoreViewModel(SummaryStatisticQCPRModel model)
        {
            // Assigning through the properties rather than the fields raises the dependent
            // notifications as well.
            Pauses = model?.Pauses;
            TotalSessionDuration = model.ManikinTotalSessionDuration;
            HandsOnManikinPercentage = model.FlowFraction;
            LongestPause = model.LongestPause;

            // Shocks are numbered from 1 by list position. When the model has no shocks, Shocks
            // stays null and TotalShocks reports 0.
            if (model.Shocks != null && model.Shocks.Count > 0)
            {
                Shocks = new List<ShockEntityViewModel>();
                for(int i = 0; i < model.Shocks.Count; i++)
                {
                    Shocks.Add(new ShockEntityViewModel(model.Shocks[i], i + 1));
                }
                
            }
        }

        #endregion

        #region Properties

        #region Pause Properties
        List<PauseModel> pauses;
        public List<PauseModel> Pauses
        {
            get => pauses;

            set
            {
                // Equals on two lists compares references, so assigning the same list instance is
                // ignored. Adding or removing items in place raises no notification either.
                if (Equals(pauses, value))
                    return;

                pauses = value;
                // The pause-derived properties are recomputed on each read, so these notifications
                // are the only thing that makes bound views refresh after Pauses is replaced.
                OnPropertyChanged(nameof(PerishockPauseValue));
                OnPropertyChanged(nameof(PerishockPausePercent));
                OnPropertyChanged(nameof(OtherPausesPercent));
                OnPropertyChanged(nameof(PerishockPauseString));
                OnPropertyChanged(nameof(PreshockPauseValue));
                OnPropertyChanged(nameof(PreshockPauseString));
                OnPropertyChanged(nameof(PostshockPauseValue));
                OnPropertyChanged(nameof(PostshockPauseString));
                OnPropertyChanged(nameof(OtherPausesValue));
                OnPropertyChanged(nameof(OtherPausesString));
                OnPropertyChanged(nameof(VentilationsPauseValue));
                OnPropertyChanged(nameof(VentilationsPausePercent));
                OnPropertyChanged(nameof(VentilationsPauseString));
                OnPropertyChanged(nameof(Pauses));
            }
        }
        #endregion

        #region Shock Properties

        List<ShockEntityViewModel> shocks;
        public List<ShockEntityViewModel> Shocks
        {
            get => shocks;

            set
            {
                // Like Pauses, the list is compared by reference, so in-place changes don't update
                // TotalShocks in the view.
                if (Equals(shocks, value))
                    return;

                shocks = value;
                OnPropertyChanged(nameof(TotalShocks));
                OnPropertyChanged(nameof(Shocks));
            }
        }

        public int TotalShocks => Shocks?.Count ?? 0;

        #endregion

        double longestPause;
        public double LongestPause
        {
            get => longestPause;

            set
            {
                if (longestPause == value)
                    return;

                longestPause = value;
                // IsLongestPauseGood is computed from LongestPause, so it has to be notified
                // together with it.
                OnPropertyChanged(nameof(IsLongestPauseGood));
                OnPropertyChanged(nameof(LongestPause));
            }
        }

        long totalSessionDuration;
        public long TotalSessionDuration
        {
            get => totalSessionDuration;

            set
            {
                if (totalSessionDuration == value)
                    return;

                totalSessionDuration = value;
                // Only the percentages divide by the session duration. The raw values and the
                // strings don't depend on it.
                OnPropertyChanged(nameof(PerishockPausePercent));
                OnPropertyChanged(nameof(OtherPausesPercent));
                OnPropertyChanged(nameof(VentilationsPausePercent));
                OnPropertyChanged(nameof(TotalSessionDuration));
            }
        }

        int handsOnManikinPercentage;
        public int HandsOnManikinPercentage
        {
            get => handsOnManikinPercentage;

            set
            {
                if (handsOnManikinPercentage == value)
                    return;

                handsOnManikinPercentage = value;
                // OtherPausesPercent absorbs whatever share hands-on time leaves, so it changes
                // whenever that share does.
                OnPropertyChanged(nameof(OtherPausesPercent));
                OnPropertyChanged(nameof(HandsOnManikinPercentage));
            }
        }

        /// <summary>
        /// A pause exactly at CprConstants.LongestPauseThreshold still counts as good; only a
        /// longer one fails.
        /// </summary>
        public bool IsLongestPauseGood => !(LongestPause > CprConstants.LongestPauseThreshold);

        public long PerishockPauseValue 
        { 
            get
            {
                if(Pauses != null)
                {
                    long preshockDuration = 0;
                    // FirstOrDefault means only the first pause of each type is used, and later
                    // entries of the same type are ignored.
                    PauseModel preshock = Pauses.FirstOrDefault(p => p.Type == PauseType.Preshock);
                    if (preshock != null)
                        preshockDuration = preshock.Value;

                    long postshockDuration = 0;
                    PauseModel postShock = Pauses.FirstOrDefault(p => p.Type == PauseType.Postshock);
                    if (postShock != null)
                        postshockDuration = postShock.Value;

                    // A missing pre- or post-shock entry counts as zero, so a single present entry
                    // yields its own value.
                    if (preshock == null && postShock == null)
                        return 0;

                    return preshockDuration + postshockDuration;
                }

                return 0;
            }
        }

        public int? PerishockPausePercent
        {
            get
            {
                // Value over duration times 100, rounded. For example, 4,400 over 100,000 gives
                // 4.4, which rounds to 4. The "-" test and the positive-duration test return null
                // instead of 0, so the division by zero is never reached.
                return PerishockPauseString != "-" && TotalSessionDuration > 0
                    ? (int?)Math.Round((PerishockPauseValue / (double)TotalSessionDuration) * 100)
                    : null;
            }
        }
        public long PreshockPauseValue
        {
            get
            {
                // The Value getters return 0 both when Pauses is null and when no entry matches,
                // so 0 can't tell an absent type from a zero-length pause. The strings use "-" for
                // that.
                if (Pauses != null)
                {
                    PauseModel preshock = Pauses.FirstOrDefault(p => p.Type == PauseType.Preshock);
                    if (preshock != null)
                        return preshock.Value;

                    return 0;
                }

                return 0;
            }
        }

        public string PreshockPauseString
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel preshock = Pauses.FirstOrDefault(p => p.Type == PauseType.Preshock);
                    if (preshock != null)
                        return $"{Math.Round(TimeSpan.FromMilliseconds(preshock.AverageValue).TotalSeconds, 1)}{SummaryResource.SecondLabel}";

                    // "-" marks a missing pause type, and it is what the percentage getters test
                    // for before dividing.
                    return "-";
                }

                return "-";
            }
        }

        public long PostshockPauseValue
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel postShock = Pauses.FirstOrDefault(p => p.Type == PauseType.Postshock);
                    if (postShock != null)
                        return postShock.Value;

                    return 0;
                }

                return 0;
            }
        }

        public string PostshockPauseString
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel postShock = Pauses.FirstOrDefault(p => p.Type == PauseType.Postshock);
                    if (postShock != null)
                        return $"{Math.Round(TimeSpan.FromMilliseconds(postShock.AverageValue).TotalSeconds, 1)}{SummaryResource.SecondLabel}";

                    return "-";
                }

                return "-";
            }
        }

        public long OtherPausesValue { 
            get
            {
                if (Pauses != null)
                {
                    // Only an entry of type Other counts here. Ventilations and the shock pauses
                    // are reported by their own getters.
                    PauseModel otherPause = Pauses.FirstOrDefault(p => p.Type == PauseType.Other);
                    if (otherPause != null)
                        return otherPause.Value;
                    
                    return 0;
                }

                return 0;
            }
        }

        public string OtherPausesString
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel otherPause = Pauses.FirstOrDefault(p => p.Type == PauseType.Other);
                    if (otherPause != null)
                        return $"{Math.Round(TimeSpan.FromMilliseconds(otherPause.AverageValue).TotalSeconds, 1)} {SummaryResource.SecondLabel}";

                    return "-";
                }

                return "-";
            }
        }

        public int? OtherPausesPercent
        {
            get
            {
                if (OtherPausesString != "-" && TotalSessionDuration > 0)
                {
                    int otherPausesPercent = (int)Math.Round((OtherPausesValue / (double)TotalSessionDuration) * 100);
                    // Each share is rounded on its own, so the shares may not add up to 100. diff
                    // moves the rounding remainder into this value so that hands-on, ventilations,
                    // peri-shock and other total exactly 100. For example, 80, 10, 4 and 5 leave
                    // diff 1, which gives 6. diff can also be negative, which lowers the value.
                    // GetValueOrDefault counts a null share as 0.
                    int diff = 100 - (HandsOnManikinPercentage + otherPausesPercent + VentilationsPausePercent.GetValueOrDefault() + PerishockPausePercent.GetValueOrDefault());
                    return otherPausesPercent + diff;
                }

                return null;
            }
        }

        public long VentilationsPauseValue
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel ventilations = Pauses.FirstOrDefault(p => p.Type == PauseType.Ventilations);
                    if (ventilations != null)
                        return ventilations.Value;

                    return 0;
                }

                return 0;
            }
        }

        public string VentilationsPauseString
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel ventilations = Pauses.FirstOrDefault(p => p.Type == PauseType.Ventilations);
                    // Unlike the pre- and post-shock strings, this one puts a space before the
                    // seconds label.
                    if (ventilations != null)
                        return $"{Math.Round(TimeSpan.FromMilliseconds(ventilations.AverageValue).TotalSeconds, 1)} {SummaryResource.SecondLabel}";

                    return "-";
                }

                return "-";
            }
        }

        public int? VentilationsPausePercent
        {
            get
            {
                // Same formula as the peri-shock share. Math.Round with no mode sends exact
                // midpoints to the even integer, so 2.5 becomes 2.
                return VentilationsPauseString != "-" && TotalSessionDuration > 0
                    ? (int?)Math.Round((VentilationsPauseValue / (double)TotalSessionDuration) * 100)
                    : null;
            }
        }

        #endregion
    }
}
