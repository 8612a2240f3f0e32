using System;

namespace Zalrevel.Life.Charts.Abstractions
{
    /// <summary>
    /// The time window shared by the canvases subscribed to it.
    /// </summary>
    public interface ICanvasSynchronisationContext
    {
        DateTime From { get; }
        DateTime To { get; }
        void Set(DateTime from, DateTime to);
        bool AddSubscriber(ICanvas canvas);
        bool RemoveSubscriber(ICanvas canvas);
    }
}
