using System;
using System.Linq;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.SummaryModule;

namespace TeamReporter.App.Shared.ViewModels.SummaryModule
{
    public partial class QCPRScoreViewModel
    {
        /// <summary>
        /// The average perishock pause, the average preshock pause plus the average postshock
        /// pause, in seconds. "-" when neither pause type exists, as for the other pause texts.
        /// </summary>
        public string PerishockPauseString
        {
            get
            {
                if (Pauses != null)
                {
                    PauseModel preshock = Pauses.FirstOrDefault(p => p.Type == PauseType.Preshock);
                    PauseModel postShock = Pauses.FirstOrDefault(p => p.Type == PauseType.Postshock);
                    if (preshock != null || postShock != null)
                    {
                        var average = (preshock?.AverageValue ?? 0) + (postShock?.AverageValue ?? 0);
                        return $"{Math.Round(TimeSpan.FromMilliseconds(average).TotalSeconds, 1)}{SummaryResource.SecondLabel}";
                    }

                    return "-";
                }

                return "-";
            }
        }
    }
}
