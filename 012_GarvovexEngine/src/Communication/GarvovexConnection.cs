using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Communication.IO;
using SelneTro.JsonRpc;
using Request = Garvovex.Engine.Communication.IO.Request;
using Response = Garvovex.Engine.Communication.IO.Response;

namespace Garvovex.Engine.Communication
{
    /// <summary>
    /// The engine client's connection: sends the proxies' requests, reads the replies into engine
    /// types and objects bound to this connection, and passes the engine's change and close
    /// notices on to the objects they name.
    /// </summary>
    public class GarvovexConnection : RpcConnection, IGarvovexConnection
    {
        private readonly ConcurrentDictionary<int, QixClassBase> _objects = new ConcurrentDictionary<int, QixClassBase>();

        public GarvovexConnection(SelneTro.JsonRpc.ILocation location, ISession session) : base(location, session)
        {
            ResponseEvent += OnEngineResponse;
        }

        /// <summary>
        /// The session of the connection; once the connection is disposed, reading it throws
        /// ObjectDisposedException.
        /// </summary>
        public new ISession Session
        {
            get
            {
                if (CancellationToken.IsCancellationRequested) throw new ObjectDisposedException(GetType().FullName);
                return (ISession)base.Session;
            }
        }

        public string SessionToken => Session?.SessionToken;

        public Uri ServerUri => Location.ServerUri;

        /// <summary>
        /// The app opened on this connection, if any.
        /// </summary>
        public App App { get; internal set; }

        public Dictionary<string, string> SessionSpecificWebsocketParameters { get; set; }

        /// <summary>
        /// Waits for an engine call under the connection timeout. A failure of the call is thrown as
        /// itself; a cancelled token throws OperationCanceledException, else a timeout throws
        /// TimeoutException naming the method.
        /// </summary>
        public static T AwaitResponse<T>(Task<T> task, string methodName, CancellationToken cancellationToken)
        {
            Wait(task, methodName, cancellationToken);
            return task.Result;
        }

        public static void AwaitResponse(Task task, string methodName, CancellationToken cancellationToken)
        {
            Wait(task, methodName, cancellationToken);
        }

        private static void Wait(Task task, string methodName, CancellationToken cancellationToken)
        {
            try
            {
                if (task.Wait(Timeout, cancellationToken))
                {
                    return;
                }
            }
            catch (AggregateException ae)
            {
                throw ae.Flatten().InnerException;
            }
            cancellationToken.ThrowIfCancellationRequested();
            throw new TimeoutException($"Method \"{methodName}\" timed out");
        }

        /// <summary>
        /// A new structure bound to this connection.
        /// </summary>
        public T New<T>() where T : AbstractStructure, new()
        {
            return BindStructure(new T());
        }

        internal T BindStructure<T>(T structure) where T : AbstractStructure
        {
            structure.Serializer = InboundSerializer;
            return structure;
        }

        public void Log(string source, string message)
        {
            Log($"{source}: {message}");
        }

        public void Ping()
        {
            AwaitResponse(PingAsync(), nameof(Ping), CancellationToken);
        }

        /// <summary>
        /// Asks the global object for the product version; any answer proves the engine is there.
        /// </summary>
        public Task PingAsync()
        {
            return SendAsync(new Request(null, -1, "ProductVersion", null));
        }

        public Task SendAsync(Request request)
        {
            return base.SendAsync(request);
        }

        public Task<T> SendAsync<T>(Request request, Func<Response, T> onResult)
        {
            return base.SendAsync<T>(request, (SelneTro.JsonRpc.Response response) => onResult(new Response(response, this)));
        }

        /// <summary>
        /// Fetches an engine object by its id through the given request sender and reply parser.
        /// </summary>
        public Task<T> GetQixObject<T>(string id, Func<AsyncHandle, Func<Response, T>, string, Task<T>> send, Func<Response, T> onResult) where T : QixClassBase
        {
            return send(null, onResult, id);
        }

        internal T Bind<T>(T qixObject) where T : QixClassBase
        {
            qixObject.Session = this;
            _objects[qixObject.Handle] = qixObject;
            return qixObject;
        }

        internal void Forget(QixClassBase qixObject)
        {
            QixClassBase known;
            if (_objects.TryGetValue(qixObject.Handle, out known) && ReferenceEquals(known, qixObject))
            {
                _objects.TryRemove(qixObject.Handle, out known);
            }
        }

        /// <summary>
        /// Replies and notices may carry "change" and "close" lists of handles.
        /// </summary>
        private void OnEngineResponse(object sender, SelneTro.JsonRpc.Response response)
        {
            foreach (var handle in response.Value("change", Handles))
            {
                QixClassBase qixObject;
                if (_objects.TryGetValue(handle, out qixObject))
                {
                    qixObject.OnChanged();
                }
            }
            foreach (var handle in response.Value("close", Handles))
            {
                QixClassBase qixObject;
                if (_objects.TryRemove(handle, out qixObject))
                {
                    qixObject.OnClosed();
                }
            }
        }

        private static IEnumerable<int> Handles(JToken token)
        {
            return token is JArray array ? array.Select(t => t.Value<int>()) : Enumerable.Empty<int>();
        }

        protected override JsonSerializer MakeInboundSerializer()
        {
            var serializer = base.MakeInboundSerializer();
            serializer.Context = new StreamingContext(StreamingContextStates.All, this);
            serializer.Converters.Add(new StringEnumConverter());
            serializer.Converters.Add(new QixObjectConverter(this));
            return serializer;
        }

        protected override JsonSerializer MakeOutboundSerializer()
        {
            var serializer = base.MakeOutboundSerializer();
            serializer.Converters.Add(new StringEnumConverter());
            serializer.Converters.Add(new QixObjectConverter(this));
            return serializer;
        }

        /// <summary>
        /// Reads an engine object reference ({"qType", "qHandle", "qGenericType", "qGenericId"}) into a proxy bound
        /// to the connection, and writes a proxy as that reference.
        /// </summary>
        private class QixObjectConverter : JsonConverter
        {
            private readonly GarvovexConnection _connection;

            public QixObjectConverter(GarvovexConnection connection)
            {
                _connection = connection;
            }

            public override bool CanConvert(Type objectType)
            {
                return typeof(QixClassBase).IsAssignableFrom(objectType) || objectType == typeof(IApp) || objectType == typeof(IHub);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                var json = JObject.Load(reader);
                var handle = json.Value<int?>("qHandle");
                if (handle == null) return null;
                if (objectType == typeof(IApp)) objectType = typeof(App);
                if (objectType == typeof(IHub)) objectType = typeof(Hub);
                var qixObject = QixClassBase.Create(objectType, json.Value<string>("qType"), handle.Value, json.Value<string>("qGenericType"));
                qixObject.Id = json.Value<string>("qGenericId");
                return _connection.Bind(qixObject);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var qixObject = (QixClassBase)value;
                new JObject { ["qHandle"] = qixObject.Handle, ["qType"] = qixObject.Type }.WriteTo(writer);
            }
        }
    }
}
