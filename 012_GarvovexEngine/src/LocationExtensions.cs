using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Serialization;
using Garvovex.Engine.Communication;
using SelneTro.JsonRpc;

namespace Garvovex.Engine
{
    public static class LocationExtensions
    {
        /// <summary>
        /// Get the metadata of the one app with the named id.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appId"></param>
        /// <returns>Metadata of the requested app.</returns>
        public static IAppIdentifier AppWithId(this ILocation location, string appId)
        {
            // Single throws when no app, or more than one app, has the id (compared ignoring
            // case). Each call fetches the whole app list over a new hub.
            return location.GetAppIdentifiers().Single(entry => entry.AppId.Equals(appId, 
                StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Get the metadata of the one app with the named id. 
        /// Or null if no such app, instead of raising an exception.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appId">Id of the app. Case insensitive.</param>
        /// <returns>Metadata of the requested app.</returns>
        public static IAppIdentifier AppWithIdOrDefault(this ILocation location, string appId)
        {
            // Unlike AppWithId, duplicate ids do not throw here; the first match wins.
            return location.GetAppIdentifiers().FirstOrDefault(entry => entry.AppId.Equals(appId, 
                StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Whether the location has a named app
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appId"></param>
        /// <returns><c>true</c> if location has app with given id, else <c>false</c>.</returns>
        public static bool HasAppWithId(this ILocation location, string appId)
        {
            // Each call opens a new hub and fetches the full app list.
            return location.GetAppIdentifiers().Any(entry => entry.AppId.Equals(appId, 
                StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Locates an app with the given name. Null if such app does not exist.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appName">The name of the app to be found. Case insensitive.</param>
        public static IAppIdentifier AppWithNameOrDefault(this ILocation location, string appName)
        {
            // When several apps share the name, the first one in the hub's list is returned.
            return location.AppsWithNameOrDefault(appName).FirstOrDefault();
        }

        /// <summary>
        /// Locates a set of apps with the given name. Empty if no app exist with the given name.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appName">The name of the app to be found. Case insensitive.</param>
        public static IEnumerable<IAppIdentifier> AppsWithNameOrDefault(this ILocation location, string appName)
        {
            using (var hub = location.Hub())
            {
                // In desktop mode the name gets the ".qvf" ending before matching.
                appName = FormatAppName(appName, hub);

                //Make a best effort to find app, first as formatted, then without ending, since formatting may add a file ending
                var apps = GetAppsByName(appName, hub);
                if (!apps.Any())
                {
                    // Replace removes every ".qvf" in the name, not only the ending. For example,
                    // "Sales" becomes "Sales.qvf" for the first try and "Sales" for the retry.
                    appName = appName.Replace(".qvf", "");
                    apps = GetAppsByName(appName, hub);
                }

                return apps;
            }
        }

        private static IEnumerable<IAppIdentifier> GetAppsByName(string appName, IHub hub)
        {
            // The query is deferred, so hub.GetAppList() runs again each time the result is
            // enumerated.
            return
                from entry in hub.GetAppList()
                where entry.AppName.Equals(appName, StringComparison.InvariantCultureIgnoreCase)
                select entry;
        }

        /// <summary>
        /// Gets the app from the location with the given name or creates a new one.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appName">The appname to match (case insensitive).</param>
        public static IAppIdentifier AppWithNameOrCreate(this ILocation location, string appName)
        {
            // Creates an app only when no app with this name is found. Both steps apply the
            // desktop ".qvf" ending.
            return location.AppWithNameOrDefault(appName) ??
                   location.CreateAppWithName(appName);
        }

        public static bool HasAppWithName(this ILocation location, string appName)
        {
            return location.AppWithNameOrDefault(appName) != null;
        }

        public static bool Delete(this ILocation location, IAppIdentifier appIdentifier)
        {
            using (var hub = location.Hub())
            {
                string appName = appIdentifier.AppName;
                if (hub.IsDesktopMode())
                {
                    // In desktop mode the app is destroyed by its name with ".qvf" added;
                    // otherwise it is destroyed by its id.
                    appName = AddEndingIfMissing(appName, ".qvf");
                }
                else
                {
                    appName = appIdentifier.AppId;
                }

                return hub.DestroyApp(appName);
            }
        }

        private static string FormatAppName(string appName, IHub hub)
        {
            if (hub.IsDesktopMode())
            {
                appName = AddEndingIfMissing(appName, ".qvf");
            }

            return appName;
        }

        private static string AddEndingIfMissing(string str, string ending)
        {
            // The ending match is case sensitive, so "Sales.QVF" becomes "Sales.QVF.qvf".
            return (str.EndsWith(ending) ? str : str + ending);
        }

        /// <summary>
        /// Gets a list of app identifiers.
        /// </summary>
        /// <param name="location">The location <see cref="ILocation"/></param>
        /// <returns>A collection of app (meta data)</returns>
        public static IEnumerable<IAppIdentifier> GetAppIdentifiers(this ILocation location)
        {
            // A new hub connection is opened for each call and disposed once the list is returned.
            using (var hub = location.Hub())
            {
                return hub.GetAppList();
            }
        }

        /// <summary>
        /// Asynchronously gets a list of app identifiers.
        /// </summary>
        /// <param name="location">The location.<see cref="ILocation"/></param>
        /// <returns>A task of a collection of app (meta data)</returns>
        public static async Task<IEnumerable<IAppIdentifier>> GetAppIdentifiersAsync(this ILocation location)
        {
            // ConfigureAwait(false) keeps continuations off the caller's synchronization context.
            using (var hub = await location.HubAsync().ConfigureAwait(false))
            {
                return await hub.GetAppListAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns true if the location responds to an API call.
        /// </summary>
        public static bool IsAlive(this ILocation location)
        {
            // Any exception, including a failed connect or ping, counts as not alive. A null or
            // empty product string also counts as not alive.
            try
            {
                using (var hub = location.Hub())
                {
                    return !String.IsNullOrEmpty(hub.QTProduct());
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates an empty app with the given name.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appName">The name without extension.</param>
        /// <returns>metadata for the new app.</returns>
        public static IAppIdentifier CreateAppWithName(this ILocation location, string appName)
        {
            using (var hub = location.Hub())
            {
                // Applies the same ".qvf" ending rule as the name lookups, so a created app can be
                // found again by the same name.
                if (hub.IsDesktopMode())
                {
                    appName = AddEndingIfMissing(appName, ".qvf");
                }

                // Permission is checked first, so a denied request throws "create denied" without
                // attempting creation.
                if (!hub.AllowCreateApp())
                    throw new MethodInvocationException("Application could not be created",
                        new MethodInvocationException.Error(NxLocalizedErrorCode.LOCERR_APP_CREATE_FAILED, "create denied"));

                var createAppResult = hub.CreateApp(appName);
                if (!createAppResult.Success)
                    throw new MethodInvocationException("Application could not be created",
                        new MethodInvocationException.Error(NxLocalizedErrorCode.LOCERR_APP_CREATE_FAILED, "create failed"));

                // The returned metadata is read back from the app list by the new id, ignoring
                // case. If the app is not listed, this throws instead of returning null.
                var result = hub.GetAppList().FirstOrDefault(entry => entry.AppId.Equals(createAppResult.AppId,
                    StringComparison.InvariantCultureIgnoreCase));
                if (result == null)
                    throw new MethodInvocationException("Application could not be created",
                        new MethodInvocationException.Error(NxLocalizedErrorCode.LOCERR_APP_CREATE_FAILED, "app not found"));

                return result;
            }
        }

        /// <summary>
        /// Connects to this instance of location.
        /// </summary>
        /// <returns>A server connection object to allow the programmer to interact directly with the server.</returns>
        public static IHub Hub(this ILocation location, ISession session = null)
        {
            // Without a session argument the shared default session is used.
            if (session == null) session = Session.Default;
            var connection = new GarvovexConnection(location, session);
            // The connection is pinged before the hub wraps it.
            GenericLocation.DisposeOnError(connection, connection.Ping);
            return new Hub(connection);
        }

        /// <summary>
        /// Asynchronously connects to this instance of location.
        /// </summary>
        /// <returns>Task of a server connection object to allow the programmer to interact directly with the server.</returns>
        public static async Task<IHub> HubAsync(this ILocation location, ISession session = null)
        {
            if (session == null) session = Session.Default;
            var connection = new GarvovexConnection(location, session);
            await GenericLocation.DisposeOnErrorAsync(connection, connection.PingAsync).ConfigureAwait(false);
            return new Hub(connection);
        }

        /// <summary>
        /// Opens an app identified by the given ID.
        /// </summary>
        /// <param name="location">The location to look down in.</param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <param name="noData">If <c>true</c> the data will not be loaded when app is opened. Default  <c>false</c>.</param>
        /// <returns>A new <see cref="IApp"/> instance.</returns>
        public static IApp App(this ILocation location, IAppIdentifier appIdentifier, ISession session = null, bool noData = false)
        {
            // Without a session argument a session tied to this app is built, not the shared
            // default.
            if (session == null) session = Session.WithApp(appIdentifier);
            var hub = location.Hub(session);
            // On success the hub is left open; this method does not dispose it.
            return GenericLocation.DisposeOnError(hub, () => hub.OpenApp(appIdentifier.AppId, noData: noData));
        }

        /// <summary>
        /// Asynchronously opens an app identified by the given ID.
        /// </summary>
        /// <param name="location">The location to look down in.</param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <param name="noData">If <c>true</c> the data will not be loaded when app is opened. Default  <c>false</c>.</param>
        /// <returns>A task of an new <see cref="IApp"/> instance.</returns>
        public static Task<IApp> AppAsync(this ILocation location, IAppIdentifier appIdentifier,
            ISession session = null, bool noData = false)
        {
            // Delegates with a null async handle.
            return location.AppAsync(null, appIdentifier, session, noData);
        }

        /// <summary>
        /// Asynchronously opens an app identified by the given ID.
        /// </summary>
        /// <param name="location">The location to look down in.</param>
        /// <param name="asyncHandle"></param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <param name="noData">If <c>true</c> the data will not be loaded when app is opened. Default  <c>false</c>.</param>
        /// <returns>A task of an new <see cref="IApp"/> instance.</returns>
        public static async Task<IApp> AppAsync(this ILocation location, AsyncHandle asyncHandle, IAppIdentifier appIdentifier,
            ISession session = null, bool noData = false)
        {
            if (session == null) session = Session.WithApp(appIdentifier);
            var hub = await location.HubAsync(session).ConfigureAwait(false);
            return await GenericLocation.DisposeOnErrorAsync(hub,
                () => hub.OpenAppAsync(asyncHandle, appIdentifier.AppId, noData: noData)).ConfigureAwait(false);
        }

        /// <summary>
        /// Opens an app identified by the given ID.
        /// </summary>
        /// <param name="location">The location to look down in.</param>
        /// <param name="appId">Identity string for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <param name="noData">If <c>true</c> the data will not be loaded when app is opened. Default  <c>false</c>.</param>
        /// <returns>A new <see cref="IApp"/> instance.</returns>
        public static IApp App(this ILocation location, string appId, ISession session = null, bool noData = false)
        {
            // Only AppId is filled in. The session built for it comes from this partial
            // identifier.
            return location.App(new AppIdentifier{AppId = appId}, session, noData);
        }

        /// <summary>
        /// Asynchronously opens an app identified by the given ID.
        /// </summary>
        /// <param name="location">The location to look down in.</param>
        /// <param name="appId">Identity string for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <param name="noData">If <c>true</c> the data will not be loaded when app is opened. Default  <c>false</c>.</param>
        /// <returns>Task of a new <see cref="IApp"/> instance.</returns>
        public static Task<IApp> AppAsync(this ILocation location, string appId, ISession session = null, bool noData = false)
        {
            return location.AppAsync(new AppIdentifier{AppId = appId}, session, noData);
        }

        /// <summary>
        /// Asynchronously opens an app identified by the given ID.
        /// </summary>
        /// <param name="location">The location to look down in.</param>
        /// <param name="asyncHandle">Handle to asynchronous operation. (Used for cancellation)</param>
        /// <param name="appId">Identity string for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <param name="noData">If <c>true</c> the data will not be loaded when app is opened. Default  <c>false</c>.</param>
        /// <returns>Task of a new <see cref="IApp"/> instance.</returns>
        public static Task<IApp> AppAsync(this ILocation location, AsyncHandle asyncHandle, string appId, ISession session = null, bool noData = false)
        {
            return location.AppAsync(asyncHandle, new AppIdentifier{AppId = appId}, session, noData);
        }

        /// <summary>
        /// Opens the app that is active for the given user.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <returns>A new <see cref="IApp"/> instance.</returns>
        public static IApp ActiveApp(this ILocation location, IAppIdentifier appIdentifier, ISession session = null)
        {
            // A session is built from the identifier when none is given, as App does.
            if (session == null) session = Session.WithApp(appIdentifier);
            var hub = location.Hub(session);
            return GenericLocation.DisposeOnError(hub, hub.GetActiveDoc);
        }

        /// <summary>
        /// Opens the app that is active for the given user.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <param name="session">Session connection to setup. Null means default.</param>
        /// <returns>A task of a new <see cref="IApp"/> instance.</returns>
        public static Task<IApp> ActiveAppAsync(this ILocation location, IAppIdentifier appIdentifier,
            ISession session = null)
        {
            if (session == null) session = Session.WithApp(appIdentifier);
            // Unlike ActiveApp, this hub is built directly, with no ping first.
            var hub = new Hub(new GarvovexConnection(location, session));
            // If the inner task faults, reading Result inside ContinueWith throws. The returned
            // task then faults with an AggregateException wrapping the original error.
            return GenericLocation.DisposeOnErrorAsync(hub, hub.GetActiveDocAsync).ContinueWith(task => (IApp) task.Result);
        }

        /// <summary>
        /// Creates a session app in an implicit hub.
        /// </summary>
        /// <param name="location"></param>
        /// <returns>Result of the session creation, holding the reply as well as the app object.</returns>
        public static ICreateSessionAppResult SessionApp(this ILocation location, ISession session = null)
        {
            // The default here is Session.Random, not Session.Default as in Hub.
            if (session == null) session = Session.Random;
            // No ping is sent before the session app is created.
            var hub = new Hub(new GarvovexConnection(location, session));
            return GenericLocation.DisposeOnError(hub, hub.CreateSessionApp);
        }

        /// <summary>
        /// Creates a session app in an implicit hub and asynchronously returns it.
        /// </summary>
        /// <param name="location"></param>
        /// <returns>Task with result of the session creation, holding the reply as well as the app object.</returns>
        public static Task<ICreateSessionAppResult> SessionAppAsync(this ILocation location, ISession session = null)
        {
            if (session == null) session = Session.Random;
            var hub = new Hub(new GarvovexConnection(location, session));
            // A fault surfaces wrapped in an AggregateException, because Result is read inside
            // ContinueWith.
            return GenericLocation.DisposeOnErrorAsync(hub, hub.CreateSessionAppAsync).ContinueWith(task => (ICreateSessionAppResult) task.Result);
        }

        /// <summary>
        /// Creates a session app from an existing app.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appId">Identity string for the app.</param>
        /// <returns>Result of the session creation, holding the reply as well as the app object.</returns>
        public static ICreateSessionAppFromAppResult SessionAppFromApp(this ILocation location, string appId, ISession session = null)
        {
            // Session.Random is the default, as for SessionApp.
            if (session == null) session = Session.Random;
            var hub = new Hub(new GarvovexConnection(location, session));
            return GenericLocation.DisposeOnError(hub, () => hub.CreateSessionAppFromApp(appId));
        }

        /// <summary>
        /// Creates a session app from an existing app and asynchronously returns it.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appId">Identity string for the app.</param>
        /// <returns>Task with result of the session creation, holding the reply as well as the app object.</returns>
        public static Task<ICreateSessionAppFromAppResult> SessionAppFromAppAsync(this ILocation location, string appId, ISession session = null)
        {
            if (session == null) session = Session.Random;
            var hub = new Hub(new GarvovexConnection(location, session));
            // As in SessionAppAsync, a fault surfaces wrapped in an AggregateException.
            return GenericLocation.DisposeOnErrorAsync(hub, () => hub.CreateSessionAppFromAppAsync(appId))
                .ContinueWith(task => (ICreateSessionAppFromAppResult) task.Result);
        }

        /// <summary>
        /// Creates a session app from an existing app.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <returns>Result of the session creation, holding the reply as well as the app object.</returns>
        public static ICreateSessionAppFromAppResult SessionAppFromApp(this ILocation location, IAppIdentifier appIdentifier, ISession session = null)
        {
            // Only the identifier's AppId is used.
            return location.SessionAppFromApp(appIdentifier.AppId, session);
        }

        /// <summary>
        /// Creates a session app from an existing app and asynchronously returns it.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="appIdentifier">Identity object for the app.</param>
        /// <returns>Task with result of the session creation, holding the reply as well as the app object.</returns>
        public static Task<ICreateSessionAppFromAppResult> SessionAppFromAppAsync(this ILocation location, IAppIdentifier appIdentifier, ISession session = null)
        {
            return location.SessionAppFromAppAsync(appIdentifier.AppId, session);
        }

    }
}
