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
