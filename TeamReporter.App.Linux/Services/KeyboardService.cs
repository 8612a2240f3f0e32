using System;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Linux.Services
{
    /// <summary>
    /// The text screen types through `type` lines and has no on-screen keyboard; it prints the
    /// keyboard being dismissed.
    /// </summary>
    public class KeyboardService : IKeyboardService
    {
        public void HideKeyboard() => Console.WriteLine("[keyboard] hidden");
    }
}
