// Stand-in for Matcha.BackgroundService: the app registers periodic tasks and starts the service; nothing runs on a
// clock — each Tick (the host's or a test's) runs every registered task's job once, as if its interval had passed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Matcha.BackgroundService
{
    public interface IPeriodicTask
    {
        Task<bool> StartJob();
    }

    public static class BackgroundAggregatorService
    {
        static readonly List<IPeriodicTask> tasks = new List<IPeriodicTask>();

        public static bool IsStarted { get; private set; }

        public static IReadOnlyList<IPeriodicTask> Tasks => tasks.AsReadOnly();

        /// <summary>Registers the factory's task; a second task of the same class is not added (as in Matcha).</summary>
        public static void Add(Func<IPeriodicTask> schedule)
        {
            var task = schedule();
            lock (tasks)
                if (!tasks.Any(t => t.GetType() == task.GetType()))
                    tasks.Add(task);
        }

        public static void StartBackgroundService() => IsStarted = true;

        /// <summary>Runs each registered task's job once (none before StartBackgroundService); returns how many ran.</summary>
        public static async Task<int> Tick()
        {
            if (!IsStarted)
                return 0;
            List<IPeriodicTask> due;
            lock (tasks) due = tasks.ToList();
            foreach (var task in due)
                await task.StartJob();
            return due.Count;
        }
    }
}
