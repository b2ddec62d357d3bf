using System;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
    /// <summary>
    /// Runs a step on a freshly made connection or hub and disposes it when the step fails, so that
    /// a failed open leaves no connection behind.
    /// </summary>
    public static class GenericLocation
    {
        public static void DisposeOnError(this IDisposable disposable, Action action)
        {
            try
            {
                action();
            }
            catch
            {
                disposable?.Dispose();
                throw;
            }
        }

        public static T DisposeOnError<T>(this IDisposable disposable, Func<T> func)
        {
            try
            {
                return func();
            }
            catch
            {
                disposable?.Dispose();
                throw;
            }
        }

        public static async Task DisposeOnErrorAsync(this IDisposable disposable, Func<Task> func)
        {
            try
            {
                await func().ConfigureAwait(false);
            }
            catch
            {
                disposable?.Dispose();
                throw;
            }
        }

        public static async Task<T> DisposeOnErrorAsync<T>(this IDisposable disposable, Func<Task<T>> func)
        {
            try
            {
                return await func().ConfigureAwait(false);
            }
            catch
            {
                disposable?.Dispose();
                throw;
            }
        }
    }
}
