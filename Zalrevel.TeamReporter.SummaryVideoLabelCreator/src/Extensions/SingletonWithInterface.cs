namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions
{
    /// <summary>
    /// Base class that gives TImpl one shared instance, exposed through its interface TIface.
    /// </summary>
    public abstract class SingletonWithInterface<TImpl, TIface> where TImpl : TIface, new()
    {
        public static TIface Default { get; } = new TImpl();
    }
}
