using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    /// <summary>
    /// Runs queued tasks on the thread pool, at most maxDegreeOfParallelism at a time; further
    /// tasks wait in order.
    /// </summary>
    public class LimitedConcurrencyLevelTaskScheduler : TaskScheduler
    {
        private readonly LinkedList<Task> _queue = new LinkedList<Task>();
        private readonly int _maxDegreeOfParallelism;
        private int _running;

        public LimitedConcurrencyLevelTaskScheduler(int maxDegreeOfParallelism)
        {
            if (maxDegreeOfParallelism < 1) throw new ArgumentOutOfRangeException(nameof(maxDegreeOfParallelism));
            _maxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        public override int MaximumConcurrencyLevel => _maxDegreeOfParallelism;

        protected override void QueueTask(Task task)
        {
            lock (_queue)
            {
                _queue.AddLast(task);
                if (_running >= _maxDegreeOfParallelism) return;
                _running++;
            }
            ThreadPool.UnsafeQueueUserWorkItem(_ => RunQueued(), null);
        }

        /// <summary>
        /// One worker: runs queued tasks until the queue is empty, then stops.
        /// </summary>
        private void RunQueued()
        {
            while (true)
            {
                Task task;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                    {
                        _running--;
                        return;
                    }
                    task = _queue.First.Value;
                    _queue.RemoveFirst();
                }
                TryExecuteTask(task);
            }
        }

        /// <summary>
        /// Inline runs are refused, so the limit also holds for tasks waited on.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            lock (_queue)
            {
                return _queue.ToList();
            }
        }
    }
}
