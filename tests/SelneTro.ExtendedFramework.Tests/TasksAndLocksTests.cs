/*
 * Exercises the task-continuation helpers, the sequential and delayed runners, and the lock and
 * container types through xUnit facts. Each fact builds its own inputs and awaits or calls the
 * helpers directly, so no state is shared between facts. Many of the checks cover how faults and
 * cancellation pass through a chain, not only the values it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Tasks;
using Xunit;

namespace SelneTro.ExtendedFramework.Tests
{
    public class TasksAndLocksTests
    {
        [Fact]
        public async Task Then_ChainsResultsAndUnwrapsTaskContinuations()
        {
            // 2 * 3 = 6, then the Task-returning continuation gives 6 + 1 = 7, so the second Then
            // must unwrap the inner task and not yield a Task<Task<int>>.
            var result = await TaskBuilder.FinishedTask(2)
                .Then(x => x * 3)
                .Then(x => Task.Run(() => x + 1));

            Assert.Equal(7, result);
        }

        [Fact]
        public async Task Then_SkipsContinuationOnFault_AndCatchGetsTheException()
        {
            bool ran = false;
            Exception caught = null;

            // Because the antecedent is faulted, the continuation that sets ran is skipped, and
            // Catch receives the original InvalidOperationException.
            await TaskBuilder.FailedTask<int>(new InvalidOperationException("boom"))
                .Then(x => { ran = true; })
                .Catch<InvalidOperationException>(ex => caught = ex);

            Assert.False(ran);
            Assert.Equal("boom", caught.Message);
            // A fault of another type passes on.
            await Assert.ThrowsAsync<ArgumentException>(() =>
                TaskBuilder.FailedTask(new ArgumentException()).Catch<InvalidOperationException>(ex => { }));
        }

        [Fact]
        public async Task HandleCanceled_RunsOnCancellationOnly()
        {
            var handled = 0;
            // SetCanceled gives an already-canceled task without needing a token source.
            var canceled = new TaskCompletionSource<int>();
            canceled.SetCanceled();

            // The cancellation flows through Then into HandleCanceled. The finished task on the
            // next line must not invoke the handler, so handled ends at exactly 1.
            await canceled.Task.Then(x => { }).HandleCanceled(() => handled++);
            await TaskBuilder.FinishedTask().HandleCanceled(() => handled++);

            Assert.Equal(1, handled);
        }

        [Fact]
        public async Task ForEach_RunsInOrder_AndRunDelayedPassesFuncFault()
        {
            var started = new List<int>();
            // Task.Run on its own could interleave the items, so getting started back as 3, 1, 2
            // shows each item starts only after the previous one. The results also keep input
            // order. The lock guards the list against concurrent Add calls.
            var results = await new[] { 3, 1, 2 }.ForEach(i => Task.Run(() => { lock (started) started.Add(i); return i * 10; }));

            Assert.Equal(new[] { 3, 1, 2 }, started);
            Assert.Equal(new[] { 30, 10, 20 }, results);
            // A faulted item task faults the whole ForEach with the same exception type.
            await Assert.ThrowsAsync<InvalidOperationException>(() =>
                new[] { 1, 2 }.ForEach<int, int>(i => Task.FromException<int>(new InvalidOperationException())));
            Assert.Equal(5, await Utilities.RunDelayed(TimeSpan.FromMilliseconds(10), () => 5));
            await Assert.ThrowsAsync<InvalidOperationException>(() =>
                Utilities.RunDelayed<int>(TimeSpan.Zero, () => throw new InvalidOperationException()));
            // Record.Exception wraps only the call and never awaits the task, so the negative
            // delay must be rejected synchronously, before any task is returned.
            Assert.IsType<ArgumentOutOfRangeException>(Record.Exception(() => { Utilities.RunDelayed(TimeSpan.FromSeconds(-1), () => 1); }));
        }

        [Fact]
        public async Task GetDelayTask_CancelAfterTheDelayDoesNotThrow()
        {
            var cts = new CancellationTokenSource();

            await Utilities.GetDelayTask(TimeSpan.Zero, cts.Token);
            // The pause leaves time for any completion work tied to the token. Canceling after the
            // delay has finished must then not throw.
            Thread.Sleep(100);

            Assert.Null(Record.Exception(() => cts.Cancel()));
        }

        [Fact]
        public async Task LoopAsync_StopsAsCanceledWhenTheTokenIsCanceled()
        {
            var cts = new CancellationTokenSource();
            int count = 0;

            // ThrowsAnyAsync also accepts derived types such as TaskCanceledException. The body
            // cancels on its third call, and count staying at 3 shows the loop checks the token
            // before the next iteration, so it never reaches the failing task at count 10.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => Utilities.LoopAsync(() =>
            {
                if (++count == 3) cts.Cancel();
                return count < 10 ? Task.CompletedTask : Task.FromException(new InvalidOperationException());
            }, cts.Token));
            Assert.Equal(3, count);
        }

        [Fact]
        public async Task Using_PassesTheActionsFaultAfterDisposing()
        {
            var stream = new System.IO.MemoryStream();

            // The cast selects the Action overload. CanRead being false afterwards shows the
            // stream was disposed even though the action threw.
            await Assert.ThrowsAsync<InvalidOperationException>(() =>
                Utilities.Using(() => stream, (Action<System.IO.MemoryStream>)(s => throw new InvalidOperationException())));

            Assert.False(stream.CanRead);
            // The Task-returning overload must also pass on the body's fault.
            await Assert.ThrowsAsync<ArgumentException>(() =>
                Utilities.Using(() => new System.IO.MemoryStream(), s => Task.FromException(new ArgumentException())));
        }

        [Fact]
        public void ReferenceLock_SerializesEqualKeys()
        {
            var referenceLock = new ReferenceLock<string>();
            int inside = 0, maxInside = 0, total = 0;

            // The flag is true for every third index (0, 3, 6, ...), so both flag values are used
            // on the same key. maxInside and total++ are updated without atomics, so maxInside 1
            // and a total of exactly 200 both show that the bodies never overlapped.
            Parallel.For(0, 200, i => referenceLock.Lock("key", () =>
            {
                var now = System.Threading.Interlocked.Increment(ref inside);
                maxInside = Math.Max(maxInside, now);
                total++;
                System.Threading.Interlocked.Decrement(ref inside);
            }, i % 3 == 0));

            Assert.Equal(1, maxInside);
            Assert.Equal(200, total);
        }

        [Fact]
        public void DisposeLock_FirstDisposedReadWinsAndPeekKeepsState()
        {
            // Reading Disposed returns the earlier state and marks the lock disposed, so the first
            // read gives false and the second gives true. PeekDisposed reads the state without
            // changing it.
            var disposeLock = new DisposeLock();

            Assert.False(disposeLock.PeekDisposed);
            Assert.False(disposeLock.Disposed);
            Assert.True(disposeLock.Disposed);
            Assert.True(disposeLock.PeekDisposed);
        }

        [Fact]
        public void SafeContainer_WriteOpIsSeenByReadOp()
        {
            using (var container = new SafeContainer<List<int>>(new List<int>()))
            {
                // List<int> is not thread-safe, so 100 distinct values show that no concurrent Add
                // was lost under WriteOp.
                Parallel.For(0, 100, i => container.WriteOp(list => list.Add(i)));
                Assert.Equal(100, container.ReadOp(list => list.Distinct().Count()));
            }
        }
    }
}
