using System;
using System.Reflection;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
	public sealed partial class CefTabDebugger
	{
		private partial class RemoteDebuggingProxy<T>
		{
			/// <summary>
			/// Raises a protocol event on the handlers added through the proxy.
			/// </summary>
			protected override void InnerInvokeEvent(object @this, EventInfo @event, object args)
			{
				Delegate handlers;
				if (_eventDelegates.TryGetValue(@event, out handlers))
					handlers?.DynamicInvoke(@this, args);
			}
		}
	}
}
