/*
 * Disposes an object while containing failure: a null target is ignored, and any exception from
 * Dispose goes to the optional callback instead of propagating.
 */
using System;

namespace SelneTro.Communication
{
    internal static class DisposableExtensions
    {
        public static void SafeDispose(this IDisposable disposable, Action<Exception> optionalOnError = null)
        {
            if (disposable == null)
                return;

            try
            {
                disposable.Dispose();
            }
            catch (Exception ex)
            {
                optionalOnError?.Invoke(ex);
            }
        }
    }
}
