using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// The engine's global object (handle -1) on one connection. Disposing the hub closes the
    /// connection; an app opened through it keeps the hub and disposes it in turn.
    /// </summary>
    public class Hub : QixClassBase, IHub
    {
        /// <summary>
        /// Handle -1 with type "Global" addresses the engine's global object. The cast means a
        /// connection that is not a GarvovexConnection throws InvalidCastException here, before any
        /// call can be sent.
        /// </summary>
        public Hub(IGarvovexConnection connection) : base(-1, "Global")
        {
            ((GarvovexConnection)connection).Bind(this);
        }

        /// <summary>
        /// Every call goes to this object's Handle with no async handle. The args are sent in the
        /// order given, so they must follow the engine method's parameter order.
        /// </summary>
        private Task<T> Send<T>(string method, Func<Response, T> onResult, params object[] args)
        {
            return Session.SendAsync(new Request(null, Handle, method, null, args), onResult);
        }

        /// <summary>
        /// The blocking wrappers wait here on the session's cancellation token and pass the method
        /// name along with the task.
        /// </summary>
        private T Await<T>(Task<T> task, string method)
        {
            return GarvovexConnection.AwaitResponse(task, method, Session.CancellationToken);
        }

        /// <summary>
        /// A null app is handed back untouched. Any other app gets a link back to this hub and
        /// becomes the session's App, replacing the one set before.
        /// </summary>
        private T Opened<T>(T app) where T : App
        {
            if (app != null)
            {
                app.Hub = this;
                Session.App = app;
            }
            return app;
        }

        public IEnumerable<IAppIdentifier> GetAppList() => Await(GetAppListAsync(), nameof(GetAppList));

        public Task<IEnumerable<IAppIdentifier>> GetAppListAsync()
        {
            // A reply without qDocList gives an empty list, so this call never yields null.
            return Send<IEnumerable<IAppIdentifier>>(nameof(GetAppList), r => r.Result<List<AppIdentifier>>("qDocList") ?? new List<AppIdentifier>());
        }

        public bool IsDesktopMode() => Await(IsDesktopModeAsync(), nameof(IsDesktopMode));

        public Task<bool> IsDesktopModeAsync() => Send(nameof(IsDesktopMode), r => r.Result<bool>("qReturn"));

        public bool AllowCreateApp() => Await(AllowCreateAppAsync(), nameof(AllowCreateApp));

        public Task<bool> AllowCreateAppAsync() => Send(nameof(AllowCreateApp), r => r.Result<bool>("qReturn"));

        public CreateAppResult CreateApp(string appName) => Await(CreateAppAsync(appName), nameof(CreateApp));

        /// <summary>
        /// The whole "result" object is read, not one q field, because the reply carries both the
        /// success flag and the new app id.
        /// </summary>
        public Task<CreateAppResult> CreateAppAsync(string appName) => Send(nameof(CreateApp), r => r.Value<CreateAppResult>("result"), appName);

        public bool DestroyApp(string appId) => Await(DestroyAppAsync(appId), nameof(DestroyApp));

        public Task<bool> DestroyAppAsync(string appId) => Send(nameof(DestroyApp), r => r.Result<bool>("qSuccess"), appId);

        public IApp OpenApp(string appId, string userName = null, string password = null, string serial = null, bool noData = false)
        {
            return Await(OpenAppAsync(null, appId, userName, password, serial, noData), nameof(OpenApp));
        }

        public Task<IApp> OpenAppAsync(AsyncHandle asyncHandle, string appId, string userName = null, string password = null, string serial = null, bool noData = false)
        {
            // Only this call passes an async handle; the blocking OpenApp passes null. Keep the
            // argument order appId, userName, password, serial, noData.
            return Session.SendAsync<IApp>(new Request(asyncHandle, Handle, nameof(OpenApp), null, appId, userName, password, serial, noData),
                r => Opened(r.Result<App>("qReturn")));
        }

        public IApp GetActiveDoc() => Await(GetActiveDocAsync(), nameof(GetActiveDoc));

        public Task<IApp> GetActiveDocAsync() => Send<IApp>(nameof(GetActiveDoc), r => Opened(r.Result<App>("qReturn")));

        public ICreateSessionAppResult CreateSessionApp() => Await(CreateSessionAppAsync(), nameof(CreateSessionApp));

        public Task<ICreateSessionAppResult> CreateSessionAppAsync()
        {
            // The app in the reply is registered with the session before the result is returned,
            // so the caller gets an app already tied to this hub.
            return Send<ICreateSessionAppResult>(nameof(CreateSessionApp), r =>
            {
                var result = r.Value<CreateSessionAppResult>("result");
                Opened(result.Return);
                return result;
            });
        }

        public ICreateSessionAppFromAppResult CreateSessionAppFromApp(string srcAppId) => Await(CreateSessionAppFromAppAsync(srcAppId), nameof(CreateSessionAppFromApp));

        public Task<ICreateSessionAppFromAppResult> CreateSessionAppFromAppAsync(string srcAppId)
        {
            return Send<ICreateSessionAppFromAppResult>(nameof(CreateSessionAppFromApp), r =>
            {
                var result = r.Value<CreateSessionAppFromAppResult>("result");
                Opened(result.Return);
                return result;
            }, srcAppId);
        }

        public string QTProduct() => Await(QTProductAsync(), nameof(QTProduct));

        public Task<string> QTProductAsync() => Send(nameof(QTProduct), r => r.Result<string>("qReturn"));

        /// <summary>
        /// Session is read before base.Dispose runs so the connection can still be reached
        /// afterwards. It is closed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            var connection = Session;
            base.Dispose(disposing);
            if (disposing)
            {
                connection?.Dispose();
            }
        }
    }

    /// <summary>
    /// Reply of CreateApp.
    /// </summary>
    public class CreateAppResult
    {
        [JsonProperty("qSuccess")]
        public bool Success { get; set; }

        [JsonProperty("qAppId")]
        public string AppId { get; set; }
    }

    public interface ICreateSessionAppResult
    {
        App Return { get; }
        string SessionAppId { get; }
    }

    public interface ICreateSessionAppFromAppResult
    {
        App Return { get; }
        string SessionAppId { get; }
    }

    /// <summary>
    /// Reply of CreateSessionApp: the app object and its id.
    /// </summary>
    public class CreateSessionAppResult : ICreateSessionAppResult
    {
        [JsonProperty("qReturn")]
        public App Return { get; set; }

        [JsonProperty("qSessionAppId")]
        public string SessionAppId { get; set; }
    }

    /// <summary>
    /// Reply of CreateSessionAppFromApp: the app object and its id.
    /// </summary>
    public class CreateSessionAppFromAppResult : ICreateSessionAppFromAppResult
    {
        [JsonProperty("qReturn")]
        public App Return { get; set; }

        [JsonProperty("qSessionAppId")]
        public string SessionAppId { get; set; }
    }
}
