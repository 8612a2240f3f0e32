// Stand-in for the phone's UI thread (Xamarin.Forms headless platform): a queue of work items and timers
// run on the thread that owns the loop, with a SynchronizationContext that posts to it. Lines read from
// the input arrive here too, so one wait covers work, timers and input.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class MainLoop
    {
        readonly object gate = new object();
        readonly Queue<Action> ready = new Queue<Action>();
        readonly List<(DateTime Due, long Order, Action Action)> timers = new List<(DateTime, long, Action)>();
        readonly Queue<string> lines = new Queue<string>();
        long order;

        public MainLoop() => Context = new LoopSynchronizationContext(this);

        public Thread Thread { get; set; }

        public SynchronizationContext Context { get; }

        public bool IsLoopThread => Thread.CurrentThread == Thread;

        public void Post(Action action)
        {
            lock (gate)
            {
                ready.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void PostAfter(TimeSpan delay, Action action)
        {
            lock (gate)
            {
                timers.Add((DateTime.UtcNow + delay, order++, action));
                Monitor.PulseAll(gate);
            }
        }

        // A null line marks the end of the input.
        public void PostLine(string line)
        {
            lock (gate)
            {
                lines.Enqueue(line);
                Monitor.PulseAll(gate);
            }
        }

        public bool TryTakeLine(out string line)
        {
            lock (gate)
            {
                line = null;
                if (lines.Count == 0)
                    return false;
                line = lines.Dequeue();
                return true;
            }
        }

        // Runs one ready item, or else the earliest due timer; false when there is nothing to run now.
        public bool RunOne()
        {
            Action action = null;
            lock (gate)
            {
                if (ready.Count > 0)
                    action = ready.Dequeue();
                else
                {
                    var now = DateTime.UtcNow;
                    var next = -1;
                    for (var i = 0; i < timers.Count; i++)
                        if (timers[i].Due <= now && (next < 0 || timers[i].Due < timers[next].Due || timers[i].Due == timers[next].Due && timers[i].Order < timers[next].Order))
                            next = i;
                    if (next >= 0)
                    {
                        action = timers[next].Action;
                        timers.RemoveAt(next);
                    }
                }
            }
            if (action == null)
                return false;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Context);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            return true;
        }

        // Sleeps until work is posted, a wanted line arrives, the next timer is due or the deadline passes.
        public void Wait(DateTime deadline, bool wantLines)
        {
            lock (gate)
            {
                if (ready.Count > 0 || wantLines && lines.Count > 0)
                    return;
                foreach (var timer in timers)
                    if (timer.Due < deadline)
                        deadline = timer.Due;
                var span = deadline - DateTime.UtcNow;
                if (span > TimeSpan.Zero)
                    Monitor.Wait(gate, span > TimeSpan.FromSeconds(1) ? TimeSpan.FromSeconds(1) : span);
            }
        }

        sealed class LoopSynchronizationContext : SynchronizationContext
        {
            readonly MainLoop loop;

            public LoopSynchronizationContext(MainLoop loop) => this.loop = loop;

            public override void Post(SendOrPostCallback d, object state) => loop.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (loop.IsLoopThread)
                {
                    d(state);
                    return;
                }
                var done = new TaskCompletionSource<bool>();
                loop.Post(() =>
                {
                    try
                    {
                        d(state);
                        done.SetResult(true);
                    }
                    catch (Exception e)
                    {
                        done.SetException(e);
                    }
                });
                done.Task.GetAwaiter().GetResult();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
