// Stand-in for Xamarin.Essentials.DisplayInfoChangedEventArgs.
using System;

namespace Xamarin.Essentials
{
    public class DisplayInfoChangedEventArgs : EventArgs
    {
        public DisplayInfoChangedEventArgs(DisplayInfo displayInfo) => DisplayInfo = displayInfo;

        public DisplayInfo DisplayInfo { get; }
    }
}
