// Stand-in for a Xamarin.Forms platform's animation ticker: signals every 16 ms on the MainLoop while
// animations run.
using System;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class HeadlessTicker : Ticker
    {
        readonly MainLoop loop;
        bool enabled;

        public HeadlessTicker(MainLoop loop) => this.loop = loop;

        protected override void EnableTimer()
        {
            if (enabled)
                return;
            enabled = true;
            Tick();
        }

        protected override void DisableTimer() => enabled = false;

        void Tick()
        {
            loop.PostAfter(TimeSpan.FromMilliseconds(16), () =>
            {
                if (!enabled)
                    return;
                SendSignals();
                if (enabled)
                    Tick();
            });
        }
    }
}
