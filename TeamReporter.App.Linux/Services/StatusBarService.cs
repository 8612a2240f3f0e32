using System;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Linux.Services
{
    /// <summary>
    /// The text screen has no status bar; it prints what the phone would do with it.
    /// </summary>
    public class StatusBarService : IStatusBarService
    {
        public void HideStatusBar() => Console.WriteLine("[status bar] hidden");

        public void ShowStatusBar() => Console.WriteLine("[status bar] shown");
    }
}
