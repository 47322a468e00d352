// Stand-in for the Android UI thread: one queue of callbacks that the host runs on its own thread, so the app's
// async handlers continue in order; Settle() runs them until the app has been quiet for a moment.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Prisalin.Host
{
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Current == this)
                d(state);
            else
            {
                using (var done = new ManualResetEventSlim())
                {
                    Post(s => { d(s); done.Set(); }, state);
                    done.Wait();
                }
            }
        }

        /// <summary>Runs an action on this thread's context, then every callback it causes until none came for <paramref name="quiet"/>.</summary>
        public void Run(Action action, TimeSpan quiet)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                Settle(quiet);
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        void Settle(TimeSpan quiet)
        {
            while (queue.TryTake(out var item, quiet))
                item.callback(item.state);
        }
    }
}
