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
            HttpRequests.Watch();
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

        /// <summary>Runs callbacks until none came for <paramref name="quiet"/> and no HTTP request of the app is in flight.</summary>
        void Settle(TimeSpan quiet)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                if (queue.TryTake(out var item, quiet))
                    item.callback(item.state);
                else if (HttpRequests.InFlight == 0 || DateTime.UtcNow > deadline)
                    return;
            }
        }
    }

    /// <summary>Counts the HTTP requests in flight, from the runtime's own diagnostics events.</summary>
    static class HttpRequests
    {
        static int inFlight;
        public static int InFlight => Volatile.Read(ref inFlight);

        static HttpRequests()
        {
            System.Diagnostics.DiagnosticListener.AllListeners.Subscribe(new Observer<System.Diagnostics.DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<System.Collections.Generic.KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref inFlight);
                        else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref inFlight);
                    }));
            }));
        }

        public static void Watch() { }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> next;
            public Observer(Action<T> next) { this.next = next; }
            public void OnNext(T value) => next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
