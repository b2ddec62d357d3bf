/*
 * Raises events with a null check, either synchronously on the caller's thread or by starting each
 * subscriber separately through delegate BeginInvoke. The asynchronous form collects each
 * subscriber's exception in its completion callback. It passes that exception, with the handler's
 * type and method name, to an optional logger. As a result, one failing subscriber neither stops
 * the others nor reaches the code raising the event.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace SelneTro.Communication
{
    internal static class EventExtensions
    {
        public static void SafeInvoke<T>(this EventHandler<T> evt, object sender, T e) where T : EventArgs
        {
            if (evt != null)
            {
                // Invokes the whole invocation list in order; a handler that throws stops the
                // remaining ones, and the exception reaches the caller.
                evt(sender, e);
            }
        }

        public static void SafeInvoke(this EventHandler evt, object sender, EventArgs e)
        {
            if (evt != null)
            {
                evt(sender, e);
            }
        }

        public static void SafeInvokeAsync<T>(this EventHandler<T> evt, object sender, T e, Action<string, Exception> errorLogger) where T : EventArgs
        {
            if (evt == null)
            {
                return;
            }

            // Splitting the invocation list lets each subscriber run and fail independently.
            var asyncHandlers = evt.GetInvocationList().Cast<EventHandler<T>>();

            foreach (var eventHandler in asyncHandlers)
            {
                // The handler itself is passed as the async state so the callback can call
                // EndInvoke on the same delegate, which is where its exception surfaces.
                eventHandler.BeginInvoke(sender, e, ar =>
                {
                    var invokedEventHandler = ar.AsyncState as EventHandler<T>;
                    if (invokedEventHandler == null)
                    {
                        return;
                    }

                    try
                    {
                        invokedEventHandler.EndInvoke(ar);
                    }
                    catch (Exception x)
                    {
                        HandleEventHandlerError(invokedEventHandler.Method, x, errorLogger);
                    }
                }, eventHandler);
            }
        }

        public static void SafeInvokeAsync(this EventHandler evt, object sender, EventArgs e, Action<string, Exception> errorLogger)
        {
            if (evt == null)
            {
                return;
            }

            var asyncHandlers = evt.GetInvocationList().Cast<EventHandler>();

            foreach (var eventHandler in asyncHandlers)
            {
                eventHandler.BeginInvoke(sender, e, ar =>
                {
                    var invokedEventHandler = ar.AsyncState as EventHandler;
                    if (invokedEventHandler == null)
                    {
                        return;
                    }

                    try
                    {
                        invokedEventHandler.EndInvoke(ar);
                    }
                    catch (Exception x)
                    {
                        HandleEventHandlerError(invokedEventHandler.Method, x, errorLogger);
                    }
                }, eventHandler);
            }
        }

        private static void HandleEventHandlerError(MethodInfo eventHandlerMethod, Exception ex, Action<string, Exception> errorLogger)
        {
            if (errorLogger != null)
            {
                Type declaringType = eventHandlerMethod.DeclaringType;
                // For example, a handler Foo.Bar.OnTick yields "Error in event handler:
                // Foo.Bar.OnTick"; a method without a declaring type shows "<null type>".
                string eventHandlerName = (declaringType != null ? declaringType.FullName : "<null type>") + "." + eventHandlerMethod.Name;
                errorLogger("Error in event handler: " + eventHandlerName, ex);
            }

            // Debug output happens whether or not a logger was given.
            Debug.WriteLineIf(Debugger.IsAttached, ex.Message);
        }
    }
}
