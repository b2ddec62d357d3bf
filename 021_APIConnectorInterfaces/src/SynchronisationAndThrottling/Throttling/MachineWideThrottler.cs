/*
 * Spaces calls across processes using a named system semaphore with a count of one. Wait blocks
 * until the semaphore is free and then returns at once. A background task keeps the slot for the
 * configured delay before releasing it, so with 200 ms, three callers proceed at about 0, 200 and
 * 400 ms.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace APIConnectorInterfaces.SynchronisationAndThrottling.Throttling
{
    public sealed class MachineWideThrottler : ICallThrottler
    {
        private readonly Semaphore _semaphore;
        private readonly TimeSpan _wait;

        public MachineWideThrottler(string key, int waitInMs)
        {
            // The same key opens the same operating-system semaphore, so every instance and
            // process using that key shares the one slot.
            _semaphore = new Semaphore(1, 1, key);
            _wait = TimeSpan.FromMilliseconds(waitInMs);
        }

        public void SetMinimumMilliSecondsBetweenRequests(int ms)
        {
            throw new NotImplementedException();
        }

        public void Wait()
        {
            var releaseSemaphore = false;

            try
            {
                releaseSemaphore = _semaphore.WaitOne();
                if (!releaseSemaphore)
                {
                    throw new InvalidOperationException("Could not get semaphore!");
                }
            }
            finally
            {
                if (releaseSemaphore)
                {
                    Console.WriteLine("GOT semaphore!");
                    // The release is not tied to the caller: the slot frees after _wait whether or
                    // not the throttled call has finished.
                    Task.Run(() =>
                    {
                        try
                        {
                            Thread.Sleep(_wait);
                            _semaphore.Release();
                            Console.WriteLine("RELEASED semaphore!");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"EXCEPTION RELEASING semaphore: {ex}");
                        }
                    });
                }
            }
        }
    }
}
