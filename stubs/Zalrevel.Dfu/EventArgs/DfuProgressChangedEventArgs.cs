// Part of the stand-in of the firmware-update (DFU) library; see DfuInstallation.cs.
namespace Zalrevel.Dfu.EventArgs
{
    public class DfuProgressChangedEventArgs : System.EventArgs
    {
        /// <param name="progress">From 0 to 1.</param>
        public DfuProgressChangedEventArgs(double progress)
        {
            Progress = progress;
        }

        public double Progress { get; }
    }
}
