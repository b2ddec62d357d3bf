using System;
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// Extensions for IDisposable
    /// </summary>
    public static class DisposableExtensions
    {
        /// <summary>
        /// Make sure to have no exceptions if an object cannot dispose
        /// </summary>
        /// <param name="disposable">The object to be disposed</param>
        /// <param name="optionalOnError">An action in case there is an exception</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void SafeDispose(this IDisposable disposable, Action<Exception> optionalOnError = null)
        {
            // if disposable is null something wrong is going on but we can't care less at this point :)
            if (disposable == null)
            {
                // A null disposable is ignored, so this can be called on fields that may never
                // have been assigned.
                return;
            }

            try
            {
                // Any exception from Dispose is caught and passed to optionalOnError, and is
                // otherwise swallowed.
                disposable.Dispose();
            }
            catch (Exception ex)
            {
                // if user specified error handling we invoke it but if he doesn't we just don't care
                if (optionalOnError != null)
                {
                    optionalOnError.Invoke(ex);
                }
            }
        }
    }
}
