using System;
using System.Linq;
using System.Reflection;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Provides functionality to make invoking an event a safe and simple task. Add these extension methods to EventHandler
  /// and EventHandler(T) instances to ensure that they are only invoked if they are not null.
  /// </summary>
  public static class EventExtensions
  {
    /// <summary>
    /// Raise event
    /// </summary>
    /// <typeparam name="T">Type argument</typeparam>
    /// <param name="evt">Event</param>
    /// <param name="sender">Sender</param>
    /// <param name="e">type event</param>
    public static void SafeInvoke<T>(this EventHandler<T> evt, object sender, T e)
      where T : EventArgs
    {
      // The delegate is an immutable snapshot passed by value, so a subscriber removed after this
      // call is made can still be invoked here.
      if (evt != null) evt(sender, e);
    }

    /// <summary>
    /// Raise event
    /// </summary>
    /// <param name="evt">Event</param>
    /// <param name="sender">Sender</param>
    /// <param name="e">type event</param>
    public static void SafeInvoke(this EventHandler evt, object sender, EventArgs e)
    {
      if (evt != null) evt(sender, e);
    }

    /// <summary>
    /// Thread safe invocation of event asynchronously
    /// </summary>
    /// <typeparam name="T">Type of event args</typeparam>
    /// <param name="evt">Event to raise</param>
    /// <param name="sender">Sender of event</param>
    /// <param name="e">Arguments to pass to the event handler</param>
    /// <param name="errorLogger">Error logger</param>
    public static void SafeInvokeAsync<T>(this EventHandler<T> evt, object sender, T e, Action<string, Exception> errorLogger)
      where T : EventArgs
    {
      if (evt == null) return;

      // Each subscriber is started separately so one throwing handler cannot stop the others from
      // running.
      foreach (var subscriberEventHandler in evt.GetInvocationList().Cast<EventHandler<T>>())
        subscriberEventHandler.BeginInvoke(sender, e, ar =>
        {
          // The handler travels as the async state so the callback can call EndInvoke on the same
          // delegate that began the call.
          var handler = ar.AsyncState as EventHandler<T>;
          if (handler == null) return;

          try
          {
            // EndInvoke rethrows any exception the handler raised on the pool thread; without it,
            // the failure would go unseen.
            handler.EndInvoke(ar);
          }
          catch (Exception ex)
          {
            HandleEventHandlerError(handler.Method, ex, errorLogger);
          }
        }, subscriberEventHandler);
    }

    /// <summary>
    /// Thread safe invocation of event asynchronously
    /// </summary>
    /// <param name="evt">Event to raise</param>
    /// <param name="sender">Sender of event</param>
    /// <param name="e">Arguments to pass to the event handler</param>
    /// <param name="errorLogger">Error logger</param>
    public static void SafeInvokeAsync(this EventHandler evt, object sender, EventArgs e, Action<string, Exception> errorLogger)
    {
      if (evt == null) return;

      foreach (var subscriberEventHandler in evt.GetInvocationList().Cast<EventHandler>())
        subscriberEventHandler.BeginInvoke(sender, e, ar =>
        {
          var handler = ar.AsyncState as EventHandler;
          if (handler == null) return;

          try
          {
            handler.EndInvoke(ar);
          }
          catch (Exception ex)
          {
            HandleEventHandlerError(handler.Method, ex, errorLogger);
          }
        }, subscriberEventHandler);
    }

    /// <summary>
    /// Runs on a pool thread inside the completion callback, so nothing thrown here reaches the
    /// code that raised the event.
    /// </summary>
    private static void HandleEventHandlerError(MethodInfo eventHandlerMethod, Exception ex, Action<string, Exception> errorLogger)
    {
      if (errorLogger != null)
      {
        var declaringType = eventHandlerMethod.DeclaringType;
        // DeclaringType can be null for some dynamic methods, so a placeholder keeps the message
        // readable.
        string declaringTypeName = (declaringType != null) ? declaringType.FullName : "<null type>";
        errorLogger("Error in event handler: " + declaringTypeName + "." + eventHandlerMethod.Name, ex);
      }

      // The assert runs even when a logger is given, so a failing handler stays visible in debug
      // builds.
      DebugUtil.Assert(false, "Event handler threw exception: " + ex);
    }
  }
}
