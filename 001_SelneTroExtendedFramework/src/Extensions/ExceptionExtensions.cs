using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// Exception safe calling extensions
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Allows to head off exceptions that occur in exception handlers (thereby
        /// pairing them with their original exception) and defend against fatal
        /// exceptions that occur in base handlers.
        /// </summary>
        /// <typeparam name="TE">The type of exception as a constraint</typeparam>
        /// <param name="errorHandling">An "exception consuming" method</param>
        /// <param name="ex">The exception being thrown to the handler</param>
        /// <param name="fatalHandling">Any "fatal exception" handler</param>
        /// <remarks>
        /// Fatal exception handling outcomes may vary, from an abrupt program
        /// termination to assert in debug. Actual handling depends on the handling method passed.
        /// More robust applications may opt for an AppDomain crash and restart.
        /// </remarks>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "exInFatal")]
        public static void SafeInvoke<TE>(this Action<TE> errorHandling, TE ex, Action<Exception> fatalHandling = null)
            where TE : Exception
        {
            try
            {
                // The handler's exceptions never get past this method; they reach only
                // fatalHandling and the debug assert.
                errorHandling(ex); // swallow all there is to swallow                
            }
            catch (Exception exInError)
            {
                Exception exInFatal = null;
                var original = exInError;

                if (fatalHandling != null)
                {
                    // The exception in catch should be a fatal exception (out of memory etc).
                    // We need to handle this exception bcs it comes from a try..catch block that is already
                    // trying to swallow an exception. So pray for the best.

                    try
                    {
                        // If fatalHandling itself throws, that exception is captured for the
                        // assert message and is not thrown again.
                        fatalHandling(exInError);
                    }
                    catch (Exception nested)
                    {
                        // Something might / will go wrong. It is better to be nested in a sea of
                        // sharks though (pardon for popular lingo) than to try and capture a fatal exception
                        // possibly loosing important info and weakening the whole try..catch structure.
                        exInFatal = nested;
                    }
                }
                // This runs whether or not fatalHandling was given or succeeded. Both messages are
                // reported, and "none" stands in for a missing one.
                DebugUtil.Assert(false, "Exception in exception handling; investigate",
                    "Exception in error handling: {0}, Exception in fatal handling: {1}", GetMessage(original), GetMessage(exInFatal));
            }
        }

        /// <summary>
        /// Tries to execute an action and invokes supplied exception handling delegate
        /// for exception and nested supplied exceptions for exceptions in exceptions (fatal)
        /// </summary>
        /// <param name="onError">The action that should run when there is an exception</param>
        /// <param name="toExec">The payload to execute</param>
        /// <param name="fatalHandling">The action that should run when there is an exception in the exception handling itself, making it fatal</param>
        public static void TryCatch(this Action<Exception> onError, Action toExec, Action<Exception> fatalHandling = null)
        {
            try
            {
                toExec();
            }
            catch (Exception ex)
            {
                // A null onError causes a NullReferenceException inside SafeInvoke, which is then
                // routed as an error-handler failure.
                onError.SafeInvoke(ex, fatalHandling);
            }
        }

        /// <summary>
        /// GetMessage from the passed exception is one is available, 
        /// otherwise returns "none".
        /// </summary>
        /// <param name="ex">Exception to get message from</param>
        /// <returns>Exception message. If exception is null returns "none"</returns>
        static string GetMessage(Exception ex)
        {
            // "none" stands in for a missing exception so the formatted assert text keeps both
            // placeholders filled.
            return (ex != null) ? ex.Message : "none";
        }

        /// <summary>
        /// Returns the web exception response body
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <returns>The content of the response body if it's a web exception</returns>
        public static string GetWebExceptionResponseBody(this Exception ex)
        {
            if (ex == null)
            {
                return null;
            }

            var webException = ex as WebException;
            if (webException == null)
            {
                // Walks the inner-exception chain until it finds a WebException, and returns null
                // when the chain ends.
                return ex.InnerException.GetWebExceptionResponseBody();
            }

            if (webException.Response != null)
            {
                try
                {
                    // The response stream can be read only once, so a second call may not give the
                    // body again.
                    Stream stream = webException.Response.GetResponseStream();
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }
                catch
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Returns concatenated messages of inner exception, recursively, including the root message
        /// </summary>
        /// <param name="ex">The exception to start at, root exception</param>
        /// <returns>The concatenated messages</returns>
        public static string DrainForMessages(this Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            // Messages are joined outer to inner, one per line. For example, outer "A" with inner
            // "B" gives "A", a newline, then "B".
            return ex.Message + (ex.InnerException != null ? Environment.NewLine + DrainForMessages(ex.InnerException) : string.Empty);
        }

        /// <summary>
        /// Returns concatenated stack traces of inner exception, recursively, including the root stack trace
        /// </summary>
        /// <param name="ex">The exception to start at, root exception</param>
        /// <returns>The concatenated stack traces</returns>
        public static string DrainForStackTraces(this Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }

            // An exception that was never thrown has a null StackTrace, so the "<no-stacktrace>"
            // placeholder keeps the traces lined up with DrainForMessages.
            return (ex.StackTrace ?? "<no-stacktrace>") + (ex.InnerException != null ? Environment.NewLine + DrainForStackTraces(ex.InnerException) : string.Empty);
        }
    }
}
