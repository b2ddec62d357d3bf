using System;

namespace Garvovex.Burn.Common.Extensions
{
    /// <summary>
    /// Raises an event only when it has handlers.
    /// </summary>
    public static class EventHandlerExtensions
    {
        public static void SafeRaise<T>(this EventHandler<T> handler, object sender, T args) where T : EventArgs
        {
            handler?.Invoke(sender, args);
        }

        public static void SafeRaise(this EventHandler handler, object sender, EventArgs args = null)
        {
            handler?.Invoke(sender, args ?? EventArgs.Empty);
        }
    }
}
