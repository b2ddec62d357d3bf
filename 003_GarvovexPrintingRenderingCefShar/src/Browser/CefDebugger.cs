using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocket4Net;
using System.Collections.Concurrent;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
	class CefDebugger
	{
		private readonly int _port;
		public static CefDebugger Instance { get; private set; }

		public static void Init(int port)
		{
			Instance = new CefDebugger(port);
		}

        /// <summary>
        /// Holds the debuggers created so far, under a lock on the list itself. Entries are only
        /// ever added, so later calls reuse the same debugger and socket for a known id.
        /// </summary>
        private readonly List<CefTabDebugger> _webContents = new List<CefTabDebugger>();

		public CefDebugger(int port)
		{
			_port = port;
		}

		/// <summary>
		/// Matches downloaded descriptors to known debuggers by Id, then creates debuggers for the
		/// unmatched ones. For example, with A and B known and descriptors B, C (with socket url)
		/// and D (without), it returns B and a new C, and adds C to the list. D is skipped.
		/// </summary>
		public IEnumerable<CefTabDebugger> GetWebContentsFor(Uri url)
		{
			var client = new WebClient();
			string jv;
			lock (this)
			{
				// The lock on this allows only one download at a time.
				jv = client.DownloadString(new UriBuilder("http", "localhost", _port, "json").Uri);
			}
			var descriptors = JsonConvert.DeserializeObject<CefTabDebugger.Descriptor[]>(jv);

			lock (_webContents)
			{
				var both = _webContents.Join(descriptors, 
					wc => wc.Id, 
					wd => wd.Id, 
					(wc, wd) => new {wc, wd}).ToArray();

				// Descriptor defines no equality of its own, so Except compares references and
				// drops exactly the descriptor objects matched by the join.
				var removed = descriptors.Except(both.Select(r => r.wd))
					.Where(d => d.WebSocketDebuggerUrl != null)
					.Select(d => new CefTabDebugger(d)).ToArray();

				_webContents.AddRange(removed);

				return both.Select(r => r.wc).Concat(removed).ToArray();
			}
		}
	}
   
	public sealed partial class CefTabDebugger
	{
		private readonly WebSocket _session;
		/// <summary>
		/// Completes when the socket opens and faults on a socket error. Send blocks on it, so no
		/// request is written before the connection exists.
		/// </summary>
		private readonly Task<object> _ready;
        private readonly TaskCompletionSource<object> _readySource = new TaskCompletionSource<object>();

        /// <summary>
        /// Holds pending requests by request id until a reply removes them.
        /// </summary>
        private readonly ConcurrentDictionary<int, IJsonTaskCompletationSource> _requests = new ConcurrentDictionary<int, IJsonTaskCompletationSource>();
        private int _requestId;

		public CefTabDebugger(Descriptor descriptor)
		{
			_ready = _readySource.Task;
			WebSocketDebuggerUrl = descriptor.WebSocketDebuggerUrl;
			Id = descriptor.Id;
			_session = new WebSocket(descriptor.WebSocketDebuggerUrl);
			_session.MessageReceived += _session_MessageReceived;
			_session.Error += _session_Error;
			_session.Opened += (s, a) => _readySource.TrySetResult(null);
			_session.Open();
		}

		private void _session_Error(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
		{
			// A socket error faults the ready task and every request still waiting.
			_readySource.TrySetException(e.Exception);

			foreach (var r in _requests.Values)
			{
				r.TrySetException(e.Exception);
			}
		}

		/// <summary>
		/// A reply with an unknown id is ignored. Otherwise a non-null result completes the
		/// request, and any other reply faults it with the error text. For a notification such as
		/// "Runtime.executionContextCreated", the part "Runtime" names a property of this class.
		/// The part "executionContextCreated" becomes the event name "ExecutionContextCreated" on
		/// that property's type. A name that does not have exactly two parts, or an unknown
		/// property or event, is dropped.
		/// </summary>
		private void _session_MessageReceived(object sender, MessageReceivedEventArgs e)
		{
			var response = JsonConvert.DeserializeObject<MethodCallResponse>(e.Message);
			if (response.Id.HasValue)
			{
				IJsonTaskCompletationSource source;
				if (!_requests.TryRemove(response.Id.Value, out source))
					return;

				if (response.Result != null)
				{
					source.TrySetResult(response.Result);
				}
				else
				{
					source.TrySetException(new Exception(response.Error.ToString()));
				}
			}
			else
			{
				var notification = JsonConvert.DeserializeObject<EventNotification>(e.Message);
				if (notification.Method != null)
				{
					var parts = notification.Method.Split('.');
					if (parts.Length != 2)
						return;

					var prop = typeof (CefTabDebugger).GetProperty(parts[0]);
					if (prop == null)
						return;
					// Reading the property runs its getter, so the proxy is created here if it did
					// not exist yet.
					var value = prop.GetValue(this);
					if (value == null)
						return;

					var t = prop.PropertyType;
					var eventName = $"{parts[1].Substring(0, 1).ToUpperInvariant()}{parts[1].Substring(1)}";
					var ev = t.GetEvent(eventName);
					if (ev == null)
						return;

					var eve = ev.EventHandlerType;
					// Only EventHandler<T> events are dispatched. GetGenericTypeDefinition throws
					// InvalidOperationException for a non-generic handler type such as plain
					// EventHandler.
					if (eve.GetGenericTypeDefinition() != typeof(EventHandler<>))
						throw new NotSupportedException();

					var parameterType = eve.GenericTypeArguments[0];
					var parameters = notification.Params.ToObject(parameterType);

					CefTabDebugger.RemoteDebuggingProxy.InvokeEvent(value, ev, parameters);
				}
			}
		}

		private Task Send(MethodInfo method, params object[] parameterValues)
		{
			return Send<object>(method, parameterValues);
		}

		/// <summary>
		/// The protocol method name is the declaring type's name plus the method name with a
		/// lowercase first letter, so Runtime.Evaluate becomes "Runtime.evaluate". Arguments are
		/// matched to parameter names by position, and null arguments are left out of params.
		/// </summary>
		private async Task<T> Send<T>(MethodInfo method, params object[] parameterValues)
		{
			var call = new MethodCallRequest
			{
				Id = Interlocked.Increment(ref _requestId),
				Method = $"{method.DeclaringType.Name}.{method.Name.Substring(0, 1).ToLower()}{method.Name.Substring(1)}"
			};
			
			foreach (var p in from p in method.GetParameters().Select((p, i) => new {name = p.Name, value = parameterValues[i]})
				where p.value != null
				select p)
			{
				call.Params.Add(p.name, p.value);
			}

			var str = JsonConvert.SerializeObject(call, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            // A ReturnTypeAttribute overrides the declared return type as the type used to read
            // the reply. A non-void type gets a JsonTaskCompletationSource<T, R> built by
            // reflection. A void type gets the void source, which the as-cast turns into null
            // unless T is object. That null leads to the InvalidCastException below.
            var returnType = method.GetCustomAttributes(typeof (CefRemoteDebugProtocol.ReturnTypeAttribute))
                .FirstOrDefault() as CefRemoteDebugProtocol.ReturnTypeAttribute;

            var returnTypeType = returnType != null ? returnType.ReturnType : method.ReturnType;
            var source = 
                returnTypeType != null && returnTypeType != typeof(void) ? Activator.CreateInstance(typeof(JsonTaskCompletationSource<,>).MakeGenericType(typeof(T), returnTypeType)) as JsonTaskCompletationSource<T> :
                returnTypeType == typeof(void) ? new JsonTaskCompletationSourceVoid() as JsonTaskCompletationSource<T> :
                new JsonTaskCompletationSource<T>();
            if (source == null)
                throw new InvalidCastException();
            
            // If the id is already pending, for example after the counter wraps around, the old
            // request is cancelled and replaced.
            _requests.AddOrUpdate(call.Id, source, (i, o) =>
            {
                o?.TrySetCanceled();
                return source;
            });

			// Blocks the calling thread until the socket opens. If the socket failed, this throws
			// instead and nothing is sent.
			var r3 = _ready.Result;
			_session.Send(str);

			var result = await source.Task;

			return result;
		}

        private static readonly MethodInfo InnerMakeSendMethodInfo = typeof(CefTabDebugger).GetMethod("InnerMakeSend", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Wraps Send&lt;T&gt; so that its Task&lt;T&gt; is returned as Task&lt;object&gt;.
        /// </summary>
        private static Func<MethodInfo, object[], Task<object>> InnerMakeSend<T>(CefTabDebugger wc)
        {
            return async (m, a) =>
            {
                return await wc.Send<T>(m, a);
            };
        }

        /// <summary>
        /// Closes InnerMakeSend over a type known only at run time, which lets the proxy call
        /// Send&lt;T&gt; with the declared return type of the intercepted method.
        /// </summary>
        private Func<MethodInfo, object[], Task<object>> MakeSend(Type returnType)
        {
            return (Func < MethodInfo, object[], Task<object> >) InnerMakeSendMethodInfo.MakeGenericMethod(returnType).Invoke(null, new[] {this});
		}

		public string Id { get; private set; }
		public string WebSocketDebuggerUrl { get; private set; }

        private CefRemoteDebugProtocol.Runtime _runtime;
        /// <summary>
        /// Created on first access. The message handler reaches the proxy through this getter when
        /// it raises events.
        /// </summary>
        public CefRemoteDebugProtocol.Runtime Runtime => _runtime ?? (_runtime = new RemoteDebuggingProxy<CefRemoteDebugProtocol.Runtime>(this).GetTransparentProxy());

        private CefRemoteDebugProtocol.Timeline _timeline;
		public CefRemoteDebugProtocol.Timeline Timeline => _timeline ?? (_timeline = new RemoteDebuggingProxy<CefRemoteDebugProtocol.Timeline>(this).GetTransparentProxy());

        /// <summary>
        /// Being non-generic, this lets InvokeEvent find a proxy's handlers without knowing the
        /// proxied type.
        /// </summary>
        private abstract class RemoteDebuggingProxy : RealProxy
		{
            protected RemoteDebuggingProxy(Type classToProxy)
				: base(classToProxy)
			{
			}

			public static void InvokeEvent(object @this, EventInfo @event, object args)
			{
                // Values that are not transparent proxies get no event.
                if (!RemotingServices.IsTransparentProxy(@this))
                    return;

				var proxy = RemotingServices.GetRealProxy(@this) as RemoteDebuggingProxy;

				proxy?.InnerInvokeEvent(@this, @event, args);
			}

			protected abstract void InnerInvokeEvent(object @this, EventInfo @event, object args);
		}

        private partial class RemoteDebuggingProxy<T> : RemoteDebuggingProxy
			where T : MarshalByRefObject
		{
			private readonly CefTabDebugger _webContent;
			private readonly ConcurrentDictionary<MethodInfo, EventInfo> _methodInfoToEventInfos = new ConcurrentDictionary<MethodInfo, EventInfo>();
			private readonly ConcurrentDictionary<EventInfo, Delegate> _eventDelegates = new ConcurrentDictionary<EventInfo, Delegate>();

			public RemoteDebuggingProxy(CefTabDebugger webContent)
				: base(typeof (T))
			{
				_webContent = webContent;
			}

			/// <summary>
			/// Handles the add and remove accessors of events. The matching event is looked up once
			/// and cached. Handlers are then combined into or removed from _eventDelegates. A
			/// remove for an event with no entry stores null.
			/// </summary>
			private IMessage InvokeSpecialName(IMethodCallMessage msg, MethodInfo methodInfo, params object[] args)
			{
				EventInfo ei;
				if (!_methodInfoToEventInfos.TryGetValue(methodInfo, out ei))
				{
					ei = typeof (T).GetEvents(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
						.FirstOrDefault(e => e.AddMethod == methodInfo || e.RemoveMethod == methodInfo);
					if (ei == null)
						return new ReturnMessage(new NotImplementedException(), msg);

					ei = _methodInfoToEventInfos.GetOrAdd(methodInfo, ei);
				}

				if (methodInfo == ei.AddMethod)
				{
					var del = (Delegate) args[0];
					_eventDelegates.AddOrUpdate(ei,
						ei1 => del,
						(ei1, md) => Delegate.Combine(md, del));
				}
				else if (methodInfo == ei.RemoveMethod)
				{
					var del = (Delegate)args[0];
					_eventDelegates.AddOrUpdate(ei,
						ei1 => null,
						(ei1, md) => Delegate.Remove(md, del));
				}
				else
				{
					return new ReturnMessage(new NotImplementedException(), msg);
				}
				return new ReturnMessage(null, null, 0, msg.LogicalCallContext, msg);
			}

			/// <summary>
			/// Accessor calls go to InvokeSpecialName. A void method waits until its reply arrives.
			/// Other synchronous methods block on MakeSend and return the converted result.
			/// </summary>
			private IMessage Invoke(IMethodCallMessage msg)
			{
				var methodInfo = (MethodInfo) msg.MethodBase;

				if (methodInfo.IsSpecialName)
				{
					return InvokeSpecialName(msg, methodInfo, msg.Args);
				}

				object retVal = null;
				if (!(methodInfo.ReturnType.IsConstructedGenericType && methodInfo.ReturnType.GetGenericTypeDefinition() == typeof(Task<>)
					 && methodInfo.Name.EndsWith("Async")))
				{
					if (methodInfo.ReturnType == typeof(void))
					{
						_webContent.Send((MethodInfo) msg.MethodBase, msg.Args).Wait();
					}
					else
					{
						var result =  _webContent.MakeSend(methodInfo.ReturnType)(methodInfo, msg.Args).Result;

						return new ReturnMessage(result, null, 0, msg.LogicalCallContext, msg);
					}
				}
				return new ReturnMessage(retVal, null, 0, msg.LogicalCallContext, msg);
			}

			public override IMessage Invoke(IMessage msg)
			{
				var callMessage = msg as IMethodCallMessage;
				if (callMessage != null)
				{
					return Invoke(callMessage);
				}
                else
                {
                    throw new NotImplementedException();
                }
			}

			/// <summary>
			/// Hides the base method so callers get the proxy typed as T.
			/// </summary>
			public new T GetTransparentProxy()
			{
				return base.GetTransparentProxy() as T;
			}
		}

		/// <summary>
		/// Serialized as {"id","method","params"}. Params starts empty and is filled by Send.
		/// </summary>
		private class MethodCallRequest
		{
			public MethodCallRequest()
			{
				Params = new Dictionary<string, object>();
			}

			[JsonProperty("id")]
			public int Id { get; set; }
			[JsonProperty("method")]
			public string Method { get; set; }
			[JsonProperty("params")]
			public Dictionary<string, object> Params { get; private set; }
		}

		/// <summary>
		/// A reply carries the id of its request, while a notification has none, which is how the
		/// message handler tells them apart.
		/// </summary>
		private class MethodCallResponse
		{
			[JsonProperty("id")]
			public int? Id { get; set; }
			[JsonProperty("error")]
			public JObject Error { get; set; }
			[JsonProperty("result")]
			public JObject Result { get; set; }
		}

		private class EventNotification
		{
			[JsonProperty("method")]
			public string Method { get; set; }
			[JsonProperty("params")]
			public JToken Params { get; set; }
		}

		private interface IJsonTaskCompletationSource
		{
			bool TrySetResult(JToken result);
			bool TrySetException(Exception e);
			bool TrySetCanceled();
		}

        private class JsonTaskCompletationSource<T> : TaskCompletionSource<T>, IJsonTaskCompletationSource
		{
			/// <summary>
			/// Sets the result without going through JSON conversion, which the derived sources use
			/// for default or null results.
			/// </summary>
			protected bool InnerTrySetResult(T result)
			{
				return base.TrySetResult(result);
			}

			/// <summary>
			/// Converts the reply payload with ToObject&lt;T&gt;.
			/// </summary>
			public virtual bool TrySetResult(JToken result)
			{
				return base.TrySetResult(result.ToObject<T>());
			}

			bool IJsonTaskCompletationSource.TrySetException(Exception e)
			{
				return TrySetException(e);
			}

			bool IJsonTaskCompletationSource.TrySetCanceled()
			{
				return TrySetCanceled();
			}
		}

        private class JsonTaskCompletationSource<T, TResponseType> : JsonTaskCompletationSource<T>
		{
            /// <summary>
            /// Reads the payload as TResponseType and converts it back to a JToken through
            /// Util.Reflection.As. The base method then turns that token into T. If the helper
            /// gives null, the task completes with default(T).
            /// </summary>
            public override bool TrySetResult(JToken result)
			{
                if (result == null)
                {
                    return base.TrySetResult(result);
                }

                var val = Util.Reflection.As<JToken>(result.ToObject<TResponseType>());

                if (val != null)
                {
	                return base.TrySetResult(val);
                }

				return InnerTrySetResult(default(T));
			}
		}

		private class JsonTaskCompletationSourceVoid : JsonTaskCompletationSource<object>
		{
			/// <summary>
			/// Ignores the payload and completes with null.
			/// </summary>
			public override bool TrySetResult(JToken result)
			{
				return InnerTrySetResult(null);
			}
		}

		/// <summary>
		/// One target entry from the /json list. Only Id and WebSocketDebuggerUrl are read here.
		/// </summary>
		public class Descriptor
		{
			[JsonProperty("description")]
			public string Description { get; set; }
			[JsonProperty("devtoolsFrontendUrl")]
			public string DevtoolsFrontendUrl { get; set; }
			[JsonProperty("id")]
			public string Id { get; set; }
			[JsonProperty("title")]
			public string Title { get; set; }
			[JsonProperty("type")]
			public string Type { get; set; }
			[JsonProperty("url")]
			public string Url { get; set; }
			[JsonProperty("webSocketDebuggerUrl")]
			public string WebSocketDebuggerUrl { get; set; }
		}
	}
}
