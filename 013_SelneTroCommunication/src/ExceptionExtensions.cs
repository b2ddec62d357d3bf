/*
 * Helpers for running error handlers without letting them throw, and for extracting text from
 * exception chains. TryCatch runs an action and routes its exception through SafeInvoke.
 * SafeInvoke hands a failure of the error handler to an optional fatal handler and discards
 * anything that handler throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Net;


namespace SelneTro.Communication
{
    internal static class ExceptionExtensions
    {
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "exInFatal")]
        public static void SafeInvoke<TE>(this Action<TE> errorHandling, TE ex, Action<Exception> fatalHandling = null) where TE : Exception
        {
            try
            {
                errorHandling(ex);
            }
            catch (Exception exInFatal)
            {
                if (fatalHandling != null)
                {
                    try
                    {
                        // Exceptions from the fatal handler are swallowed so nothing escapes
                        // SafeInvoke.
                        fatalHandling(exInFatal);
                    }
                    catch (Exception) { }
                }
                Debug.WriteLineIf(Debugger.IsAttached, exInFatal.Message);
            }
        }

        public static void TryCatch(this Action<Exception> onError, Action toExec, Action<Exception> fatalHandling = null)
        {
            try
            {
                toExec();
            }
            catch (Exception ex)
            {
                onError.SafeInvoke(ex, fatalHandling);
            }
        }

        private static string GetMessage(Exception ex)
        {
            if (ex != null)
            {
                return ex.Message;
            }

            // A null exception yields the literal "none".
            return "none";
        }

        public static string GetWebExceptionResponseBody(this Exception ex)
        {
            if (ex == null)
                return null;

            var webEx = ex as WebException;
            if (webEx == null)
                return ex.InnerException.GetWebExceptionResponseBody();

            if (webEx.Response == null)
                return null;
            
            try
            {
                using (var stream = webEx.Response.GetResponseStream())
                {
                    // A null stream falls through to the final return null.
                    if (stream != null)
                        using (var reader = new StreamReader(stream))
                        {
                            // StreamReader picks the encoding from a byte order mark and otherwise
                            // defaults to UTF-8.
                            return reader.ReadToEnd();
                        }
                }
            }
// ReSharper disable once EmptyGeneralCatchClause
            catch
            {
                //don't fail the error handling, if we can't parse the exception. 
            }

            return null;
        }

        public static string DrainForMessages(this Exception ex)
        {
            // Joins the message chain outermost first; for example, outer "A" with inner "B" gives
            // "A -> B".
            return ex.Message + 
                (ex.InnerException!=null 
                ? " -> " + ex.InnerException.DrainForMessages() 
                : string.Empty);
        }
    }
}
