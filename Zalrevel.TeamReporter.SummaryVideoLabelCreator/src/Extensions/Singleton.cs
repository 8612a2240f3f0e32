namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions
{
    /// <summary>
    /// One shared instance of T, created on first use.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        public static T Default { get; } = new T();
    }
}
