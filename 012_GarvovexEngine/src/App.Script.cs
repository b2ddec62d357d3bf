using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
	public partial class App
	{
		private bool _disposed;

		/// <summary>
		/// The hub the app was opened through; disposing the app disposes it.
		/// </summary>
		public IHub Hub { get; internal set; }

		/// <summary>
		/// The synchronous forms wait on their asynchronous form through this, with the session's
		/// cancellation token.
		/// </summary>
		private T Await<T>(Task<T> task, string method)
		{
			return GarvovexConnection.AwaitResponse(task, method, Session.CancellationToken);
		}

		private void Await(Task task, string method)
		{
			GarvovexConnection.AwaitResponse(task, method, Session.CancellationToken);
		}

		/// <summary>
		/// Lists the app's data connections.
		/// </summary>
		public IEnumerable<Connection> GetConnections() => Await(GetConnectionsAsync(), nameof(GetConnections));

		public Task<IEnumerable<Connection>> GetConnectionsAsync()
		{
			return Session.SendAsync(new Request(null, Handle, nameof(GetConnections), null),
				response => response.Result<IEnumerable<Connection>>("qConnections") ?? new List<Connection>());
		}

		/// <summary>
		/// Creates a data connection and returns its id.
		/// </summary>
		public string CreateConnection([QixName("qConnection")] Connection connection) => Await(CreateConnectionAsync(connection), nameof(CreateConnection));

		public Task<string> CreateConnectionAsync([QixName("qConnection")] Connection connection)
		{
			return Session.SendAsync(new Request(null, Handle, nameof(CreateConnection), null, connection),
				response => response.Result<string>("qConnectionId"));
		}

		public string GetScript() => Await(GetScriptAsync(), nameof(GetScript));

		public Task<string> GetScriptAsync()
		{
			return Session.SendAsync(new Request(null, Handle, nameof(GetScript), null), response => response.Result<string>("qScript"));
		}

		public void SetScript([QixName("qScript")] string script) => Await(SetScriptAsync(script), nameof(SetScript));

		public Task SetScriptAsync([QixName("qScript")] string script)
		{
			return Session.SendAsync(new Request(null, Handle, nameof(SetScript), null, script));
		}

		/// <summary>
		/// Runs the app's load script; true when the reload succeeded.
		/// </summary>
		public bool DoReload([QixName("qMode")] int mode = 0, [QixName("qPartial")] bool partial = false, [QixName("qDebug")] bool debug = false)
		{
			// Blocks until the engine answers.
			return Await(DoReloadAsync(mode, partial, debug), nameof(DoReload));
		}

		public Task<bool> DoReloadAsync([QixName("qMode")] int mode = 0, [QixName("qPartial")] bool partial = false, [QixName("qDebug")] bool debug = false)
		{
			// mode, partial and debug are sent in this order.
			return Session.SendAsync(new Request(null, Handle, nameof(DoReload), null, mode, partial, debug), response => response.Result<bool>("qReturn"));
		}

		public void DoSave([QixName("qFileName")] string fileName = null) => Await(DoSaveAsync(fileName), nameof(DoSave));

		public Task DoSaveAsync([QixName("qFileName")] string fileName = null)
		{
			// With no file name, no argument is sent at all rather than a null one.
			return fileName == null
				? Session.SendAsync(new Request(null, Handle, nameof(DoSave), null))
				: Session.SendAsync(new Request(null, Handle, nameof(DoSave), null, fileName));
		}

		public GenericObject GetGenericObject([QixName("qId")] string id) => GetObject<GenericObject>(id);

		public void ClearAll([QixName("qLockedAlso")] bool lockedAlso = false, [QixName("qStateName")] string stateName = null)
		{
			Await(Session.SendAsync(new Request(null, Handle, nameof(ClearAll), null, lockedAlso, stateName)), nameof(ClearAll));
		}

		public void AbortModal([QixName("qAccept")] bool accept)
		{
			Await(Session.SendAsync(new Request(null, Handle, nameof(AbortModal), null, accept)), nameof(AbortModal));
		}

		public T GetBookmark<T>([QixName("qId")] string id) where T : GenericBookmark
		{
			return Await(Session.SendAsync(new Request(null, Handle, nameof(GetBookmark), null, id), response => response.Result<T>("qReturn")), nameof(GetBookmark));
		}

		/// <summary>
		/// Creates a bookmark of the current selections under the given id.
		/// </summary>
		public void CreateBookmark(string id, [QixName("qProp")] GenericBookmarkProperties prop)
		{
			// Replaces any Info already on prop, and so changes the caller's object.
			prop.Info = new NxInfo { Id = id, Type = "bookmark" };
			Await(Session.SendAsync(new Request(null, Handle, nameof(CreateBookmark), null, prop)), nameof(CreateBookmark));
		}

		public void RemoveBookmark([QixName("qId")] string id)
		{
			// On the wire the method is "DestroyBookmark", not the C# name.
			Await(Session.SendAsync(new Request(null, Handle, "DestroyBookmark", null, id)), nameof(RemoveBookmark));
		}

		public void ApplyBookmark([QixName("qId")] string id)
		{
			Await(Session.SendAsync(new Request(null, Handle, nameof(ApplyBookmark), null, id)), nameof(ApplyBookmark));
		}

		public Field GetField([QixName("qFieldName")] string fieldName, [QixName("qStateName")] string stateName = null)
		{
			return Await(Session.SendAsync(new Request(null, Handle, nameof(GetField), null, fieldName, stateName), response => response.Result<Field>("qReturn")), nameof(GetField));
		}

		public T GetObject<T>([QixName("qId")] string id) where T : GenericObject => Await(GetObjectAsync<T>(id), nameof(GetObject));

		/// <summary>
		/// The object with the given id, built as T; null when the app has none.
		/// </summary>
		public Task<T> GetObjectAsync<T>([QixName("qId")] string id) where T : GenericObject
		{
			// Built as T from "qReturn"; null when the app has no object with that id.
			return Session.SendAsync(new Request(null, Handle, nameof(GetObject), null, id), response => response.Result<T>("qReturn"));
		}

		public Task<CreateChildResult<GenericObject>> CreateGenericObjectAsync(AsyncHandle asyncHandle, [QixName("qProp")] GenericObjectProperties prop)
		{
			// Reads the whole "result" rather than one member of it, unlike the other calls here.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(CreateGenericObject), null, prop),
				response => response.Value<CreateChildResult<GenericObject>>("result"));
		}

		/// <summary>
		/// Sends no async handle.
		/// </summary>
		public CreateChildResult<GenericObject> CreateGenericObject([QixName("qProp")] GenericObjectProperties prop) => Await(CreateGenericObjectAsync(null, prop), nameof(CreateGenericObject));

		public NxAppLayout GetAppLayout() => Await(GetAppLayoutAsync(), nameof(GetAppLayout));

		public Task<NxAppLayout> GetAppLayoutAsync()
		{
			return Session.SendAsync(new Request(null, Handle, nameof(GetAppLayout), null), response => response.Result<NxAppLayout>("qLayout"));
		}

		/// <summary>
		/// Creates an object that lives as long as the session; it is built as the class registered
		/// for its type (qInfo.qType) and holds the given properties, bound to this connection.
		/// </summary>
		public Task<GenericObject> CreateGenericSessionObjectAsync([QixName("qProp")] GenericObjectProperties prop)
		{
			// On the wire the method is "CreateSessionObject".
			return Session.SendAsync(new Request(null, Handle, "CreateSessionObject", null, prop), response =>
			{
				var created = response.Result<GenericObject>("qReturn");
				// Properties come from the prop that was sent, bound to this session, rather than
				// being fetched again.
				created.Properties = Session.BindStructure(prop);
				return created;
			});
		}

		public IGenericDimension GetDimension([QixName("qId")] string id)
		{
			// Built as the concrete GenericDimension and returned through its interface.
			return Await(Session.SendAsync(new Request(null, Handle, nameof(GetDimension), null, id), response => response.Result<GenericDimension>("qReturn")), nameof(GetDimension));
		}

		public IGenericMeasure GetMeasure([QixName("qId")] string id)
		{
			return Await(Session.SendAsync(new Request(null, Handle, nameof(GetMeasure), null, id), response => response.Result<GenericMeasure>("qReturn")), nameof(GetMeasure));
		}

		public Task<bool> DestroyGenericSessionObjectAsync([QixName("qId")] string id)
		{
			// On the wire the method is "DestroySessionObject"; the outcome is read from
			// "qSuccess".
			return Session.SendAsync(new Request(null, Handle, "DestroySessionObject", null, id), response => response.Result<bool>("qSuccess"));
		}

		public Task<bool> DestroySessionVariableAsync([QixName("qId")] string id)
		{
			return Session.SendAsync(new Request(null, Handle, "DestroySessionVariable", null, id), response => response.Result<bool>("qSuccess"));
		}
	}
}
