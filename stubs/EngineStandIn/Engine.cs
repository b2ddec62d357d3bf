// Stand-in for the engine: apps, their data connections, scripts, generic objects and data, kept
// in memory and shared by all sessions. A reload loads the script's inline tables and runs nothing
// else of it; layouts are computed from the objects' properties (see Layouts and AppData); fields
// take selections of their values by text or number.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EngineStandIn
{
    public class Engine
    {
        public class AppState
        {
            public string Id;
            public string Name;
            public string Script = string.Empty;
            public string LastReloadTime;
            public int Saves;
            public readonly List<JObject> Connections = new List<JObject>();
            public readonly Dictionary<string, JObject> Objects = new Dictionary<string, JObject>();

            /// <summary>
            /// The parent of each child object, by id.
            /// </summary>
            public readonly Dictionary<string, string> Parents = new Dictionary<string, string>();

            public readonly AppData Data = new AppData();
        }

        private readonly object _lock = new object();
        private readonly List<AppState> _apps = new List<AppState>();
        private readonly List<string> _calls = new List<string>();

        /// <param name="desktopMode">A desktop engine names its apps by file name, which is also their id; otherwise ids are new GUIDs.</param>
        public Engine(bool desktopMode = true)
        {
            DesktopMode = desktopMode;
        }

        public bool DesktopMode { get; }

        public IReadOnlyList<AppState> Apps
        {
            get { lock (_lock) return _apps.ToList(); }
        }

        /// <summary>
        /// Each call received, as "method" or "method(param, ...)".
        /// </summary>
        public IReadOnlyList<string> Calls
        {
            get { lock (_lock) return _calls.ToList(); }
        }

        public Session OpenSession(string path)
        {
            return new Session(this, path);
        }

        private AppState FindApp(string idOrName)
        {
            return _apps.FirstOrDefault(a => string.Equals(a.Id, idOrName, StringComparison.OrdinalIgnoreCase))
                ?? _apps.FirstOrDefault(a => string.Equals(a.Name, idOrName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// One WebSocket session: handle -1 is the global object, handles from 1 up are the app
        /// and the objects it opened.
        /// </summary>
        public class Session
        {
            private readonly Engine _engine;
            private readonly Dictionary<int, Func<string, Func<string, int, JToken>, JObject>> _handles = new Dictionary<int, Func<string, Func<string, int, JToken>, JObject>>();
            private readonly Dictionary<string, JObject> _sessionObjects = new Dictionary<string, JObject>();

            /// <summary>
            /// For each object handle whose layout was read: how to compute it, and the last one
            /// sent. A call that changes a layout names the handle in the answer's "change" list.
            /// </summary>
            private readonly Dictionary<int, Tuple<Func<JObject>, string>> _layouts = new Dictionary<int, Tuple<Func<JObject>, string>>();
            private int _lastHandle;

            public Session(Engine engine, string path)
            {
                _engine = engine;
                Path = path;
                _handles[-1] = Global;
            }

            public string Path { get; }

            /// <summary>
            /// Answers one JSON-RPC request.
            /// </summary>
            public string Handle(string message)
            {
                // Malformed JSON throws out of Handle, and Serve then drops the connection,
                // whereas JSON-RPC 2.0 answers it with a -32700 parse error.
                var request = JObject.Parse(message);
                var id = request["id"];
                var method = (string)request["method"];
                var handle = (int?)request["handle"] ?? -1;
                var parameters = request["params"];
                Func<string, int, JToken> param = (name, index) =>
                {
                    var token = parameters is JObject named ? named[name] : parameters is JArray positional && index < positional.Count ? positional[index] : null;
                    return token == null || token.Type == JTokenType.Null ? null : token;
                };
                // A request without an id still gets an answer here, whereas JSON-RPC 2.0 sends no
                // response to such a notification.
                var answer = new JObject { ["jsonrpc"] = "2.0", ["id"] = id };
                lock (_engine._lock)
                {
                    _engine._calls.Add(parameters is JArray array && array.Count > 0 || parameters is JObject obj && obj.Count > 0
                        ? $"{method}({string.Join(", ", Values(parameters))})" : method);
                    Func<string, Func<string, int, JToken>, JObject> target;
                    JObject result = null;
                    string error = null;
                    if (!_handles.TryGetValue(handle, out target))
                    {
                        error = $"Invalid handle {handle}";
                    }
                    else
                    {
                        try
                        {
                            result = target(method, param);
                            if (result == null) error = $"Method not found: {method}";
                        }
                        catch (EngineError e)
                        {
                            error = e.Message;
                        }
                    }
                    if (error != null)
                    {
                        // Every error gets code -32601, which JSON-RPC 2.0 reserves for a method
                        // that is not found, even for a bad handle or an engine error.
                        answer["error"] = new JObject { ["code"] = -32601, ["message"] = error, ["parameter"] = method };
                    }
                    else
                    {
                        answer["result"] = result;
                        var changed = method.StartsWith("Get") ? new List<int>() : _layouts.Where(l => l.Value.Item1().ToString(Formatting.None) != l.Value.Item2).Select(l => l.Key).ToList();
                        if (changed.Count > 0) answer["change"] = new JArray(changed);
                    }
                }
                return answer.ToString(Formatting.None);
            }

            private static IEnumerable<string> Values(JToken parameters)
            {
                var values = parameters is JObject obj ? obj.Properties().Select(p => p.Value) : parameters.Children();
                return values.Select(v => v.Type == JTokenType.String ? (string)v : v.ToString(Formatting.None));
            }

            private JObject Reference(string type, Func<int, Func<string, Func<string, int, JToken>, JObject>> target, string genericId, string genericType = null)
            {
                var handle = ++_lastHandle;
                _handles[handle] = target(handle);
                return new JObject { ["qType"] = type, ["qHandle"] = handle, ["qGenericType"] = genericType, ["qGenericId"] = genericId };
            }

            private JObject AppEntry(AppState app)
            {
                return new JObject { ["qDocName"] = app.Name, ["qDocId"] = app.Id, ["qTitle"] = app.Name, ["qLastReloadTime"] = app.LastReloadTime };
            }

            private JObject Global(string method, Func<string, int, JToken> param)
            {
                var apps = _engine._apps;
                switch (method)
                {
                    case "ProductVersion":
                        return new JObject { ["qReturn"] = "12.4.1-stand-in" };
                    case "QTProduct":
                        return new JObject { ["qReturn"] = "Engine stand-in" };
                    case "IsDesktopMode":
                        return new JObject { ["qReturn"] = _engine.DesktopMode };
                    case "AllowCreateApp":
                        return new JObject { ["qReturn"] = true };
                    case "GetAppList":
                        return new JObject { ["qDocList"] = new JArray(apps.Select(AppEntry)) };
                    case "CreateApp":
                    {
                        var name = (string)param("qAppName", 0);
                        if (string.IsNullOrEmpty(name) || apps.Any(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)))
                        {
                            return new JObject { ["qSuccess"] = false, ["qAppId"] = string.Empty };
                        }
                        var app = new AppState { Name = name, Id = _engine.DesktopMode ? name : Guid.NewGuid().ToString() };
                        apps.Add(app);
                        return new JObject { ["qSuccess"] = true, ["qAppId"] = app.Id };
                    }
                    case "DestroyApp":
                    {
                        var app = _engine.FindApp((string)param("qAppId", 0));
                        return new JObject { ["qSuccess"] = app != null && apps.Remove(app) };
                    }
                    case "OpenApp":
                    {
                        var app = _engine.FindApp((string)param("qDocName", 0));
                        if (app == null) throw new EngineError("App not found");
                        return new JObject { ["qReturn"] = Reference("Doc", h => (m, p) => Doc(app, m, p), app.Id) };
                    }
                    case "GetActiveDoc":
                    {
                        // The session path names the app: "/app/<app path>[/identity/<token>]".
                        var segments = Path.Split('?')[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                        var appPath = Uri.UnescapeDataString(segments.Length > 1 ? segments[1] : string.Empty);
                        var app = _engine.FindApp(appPath) ?? _engine.FindApp(appPath + ".qvf");
                        if (app == null) throw new EngineError("No active app");
                        return new JObject { ["qReturn"] = Reference("Doc", h => (m, p) => Doc(app, m, p), app.Id) };
                    }
                }
                return null;
            }

            private JObject Doc(AppState app, string method, Func<string, int, JToken> param)
            {
                if (!_engine._apps.Contains(app)) throw new EngineError("App was deleted");
                switch (method)
                {
                    case "GetConnections":
                        return new JObject { ["qConnections"] = new JArray(app.Connections.Select(c => c.DeepClone())) };
                    case "CreateConnection":
                    {
                        var connection = (JObject)(param("qConnection", 0) ?? new JObject()).DeepClone();
                        var name = (string)connection["qName"];
                        if (string.IsNullOrEmpty(name) || app.Connections.Any(c => string.Equals((string)c["qName"], name, StringComparison.OrdinalIgnoreCase)))
                        {
                            throw new EngineError($"Connection name not unique: {name}");
                        }
                        connection["qId"] = Guid.NewGuid().ToString();
                        app.Connections.Add(connection);
                        return new JObject { ["qConnectionId"] = connection["qId"] };
                    }
                    case "GetScript":
                        return new JObject { ["qScript"] = app.Script };
                    case "SetScript":
                        app.Script = (string)param("qScript", 0) ?? string.Empty;
                        return new JObject();
                    case "DoReload":
                        app.Data.Load(app.Script);
                        app.LastReloadTime = DateTime.UtcNow.ToString("o");
                        return new JObject { ["qReturn"] = true };
                    case "DoSave":
                        app.Saves++;
                        return new JObject();
                    case "GetAppLayout":
                        return new JObject { ["qLayout"] = new JObject { ["qTitle"] = app.Name, ["qFileName"] = app.Id, ["qLastReloadTime"] = app.LastReloadTime } };
                    case "CreateGenericObject":
                    case "CreateSessionObject":
                    {
                        var store = method == "CreateGenericObject" ? app.Objects : _sessionObjects;
                        var info = Store(store, param("qProp", 0));
                        return new JObject { ["qInfo"] = info.DeepClone(), ["qReturn"] = ObjectReference(app, store, (string)info["qId"]) };
                    }
                    case "GetObject":
                    case "GetDimension":
                    case "GetMeasure":
                    {
                        var id = (string)param("qId", 0) ?? string.Empty;
                        var store = _sessionObjects.ContainsKey(id) ? _sessionObjects : app.Objects;
                        return new JObject { ["qReturn"] = store.ContainsKey(id) ? ObjectReference(app, store, id) : null };
                    }
                    case "GetField":
                    {
                        var field = (string)param("qFieldName", 0) ?? string.Empty;
                        return new JObject { ["qReturn"] = app.Data.Values.ContainsKey(field) ? Reference("Field", h => (m, p) => Field(app, field, m, p), field) : null };
                    }
                    case "ClearAll":
                        foreach (var field in app.Data.Values.Keys.ToList()) app.Data.Select(field, Enumerable.Empty<int>(), false);
                        return new JObject();
                    case "AbortModal":
                        return new JObject();
                    case "DestroySessionObject":
                        return new JObject { ["qSuccess"] = _sessionObjects.Remove((string)param("qId", 0) ?? string.Empty) };
                }
                return null;
            }

            /// <summary>
            /// A field of the app: SelectValues selects the values whose text (or number, for a numeric value) it names.
            /// </summary>
            private static JObject Field(AppState app, string field, string method, Func<string, int, JToken> param)
            {
                if (method != "SelectValues") return null;
                var values = app.Data.Values[field];
                var elements = (param("qFieldValues", 0) as JArray ?? new JArray()).SelectMany(v => Enumerable.Range(0, values.Count).Where(e => (bool?)v["qIsNumeric"] == true
                    ? double.TryParse(values[e], NumberStyles.Float, CultureInfo.InvariantCulture, out var number) && number == (double)v["qNumber"]
                    : values[e] == (string)v["qText"]));
                return new JObject { ["qReturn"] = app.Data.Select(field, elements.ToList(), (bool?)param("qToggleMode", 1) ?? false) };
            }

            /// <summary>
            /// Keeps an object's properties under their qInfo.qId, a new id when they have none.
            /// </summary>
            private static JObject Store(Dictionary<string, JObject> store, JToken properties)
            {
                var stored = (JObject)(properties ?? new JObject()).DeepClone();
                var info = stored["qInfo"] as JObject ?? new JObject();
                if (string.IsNullOrEmpty((string)info["qId"])) info["qId"] = Guid.NewGuid().ToString("N");
                stored["qInfo"] = info;
                store[(string)info["qId"]] = stored;
                return info;
            }

            /// <summary>
            /// A generic object (or dimension, measure, bookmark, variable: by its qInfo.qType);
            /// its properties are looked up on each call, as SetProperties replaces them.
            /// </summary>
            private JObject ObjectReference(AppState app, Dictionary<string, JObject> store, string id)
            {
                var type = (string)store[id]["qInfo"]["qType"];
                var kinds = new Dictionary<string, string> { ["dimension"] = "GenericDimension", ["measure"] = "GenericMeasure", ["bookmark"] = "GenericBookmark", ["variable"] = "GenericVariable" };
                return Reference(kinds.TryGetValue(type ?? string.Empty, out var kind) ? kind : "GenericObject", handle => (method, param) =>
                {
                    if (!store.TryGetValue(id, out var properties)) throw new EngineError($"Object {id} was deleted");
                    Func<string, JObject> at = path => Layouts.At(properties, path) as JObject ?? throw new EngineError($"No definition at {path}");
                    switch (method)
                    {
                        case "GetInfo":
                            return new JObject { ["qInfo"] = properties["qInfo"].DeepClone() };
                        case "GetProperties":
                            return new JObject { ["qProp"] = properties.DeepClone() };
                        case "SetProperties":
                        {
                            var changed = (JObject)(param("qProp", 0) ?? new JObject()).DeepClone();
                            changed["qInfo"] = properties["qInfo"].DeepClone();
                            store[id] = changed;
                            return new JObject();
                        }
                        case "GetLayout":
                        {
                            Func<JObject> layout = () => store.TryGetValue(id, out var current) ? Layouts.Compute(app, current) : new JObject();
                            var computed = layout();
                            _layouts[handle] = Tuple.Create(layout, computed.ToString(Formatting.None));
                            return new JObject { ["qLayout"] = computed };
                        }
                        case "GetHyperCubeData":
                            return new JObject { ["qDataPages"] = app.Data.HyperCubeData(at((string)param("qPath", 0)), param("qPages", 1)) };
                        case "GetListObjectData":
                            return new JObject { ["qDataPages"] = app.Data.ListObjectData(at((string)param("qPath", 0)), param("qPages", 1)) };
                        case "SelectListObjectValues":
                        {
                            var field = (string)at((string)param("qPath", 0))["qDef"]?["qFieldDefs"]?.FirstOrDefault() ?? string.Empty;
                            var values = (param("qValues", 1) as JArray ?? new JArray()).Select(v => (int)v);
                            return new JObject { ["qSuccess"] = app.Data.Select(field, values, (bool?)param("qToggleMode", 2) ?? false) };
                        }
                        case "CreateChild":
                        {
                            var child = Store(app.Objects, param("qProp", 0));
                            app.Parents[(string)child["qId"]] = id;
                            return new JObject { ["qInfo"] = child.DeepClone(), ["qReturn"] = ObjectReference(app, app.Objects, (string)child["qId"]) };
                        }
                        case "GetChildInfos":
                            return new JObject { ["qInfos"] = new JArray(app.Parents.Where(p => p.Value == id && app.Objects.ContainsKey(p.Key)).Select(p => app.Objects[p.Key]["qInfo"].DeepClone())) };
                    }
                    return null;
                }, id, type);
            }
        }

        private class EngineError : Exception
        {
            public EngineError(string message) : base(message)
            {
            }
        }
    }
}
