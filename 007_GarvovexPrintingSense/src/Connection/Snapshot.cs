/*
 * Wraps an engine snapshot. Its single-view URL is built from the session's app, the server
 * address and the snapshot id. The URL-making routine is bound by reflection once, when the type
 * is first used.
 */
using System;
using System.Linq;
using System.Reflection;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;
using SelneTro.Client.Snapshot;
using SelneTro.JsonRpc;

namespace Garvovex.Printing.Sense.Connection
{
    class Snapshot : BaseObject, IImageUrlObject
    {
        private readonly ISnapshot _snapshot;

        public Snapshot(Connection connection, ISnapshot snapshot) : base(connection)
        {
            _snapshot = snapshot;
        }

        /// <summary>
        /// Finds a static MakeUrl on UrlExtensions, public or not, whose parameter types exactly
        /// match this delegate's Invoke signature, and binds it to that delegate.
        /// </summary>
        private static readonly MakeUrlDelegate makeUrl = (MakeUrlDelegate) Delegate.CreateDelegate(typeof(MakeUrlDelegate), typeof(UrlExtensions).GetMethod("MakeUrl", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, typeof(MakeUrlDelegate).GetMethod("Invoke").GetParameters().Select(pi => pi.ParameterType).ToArray(), null));

        private delegate string MakeUrlDelegate(IAppIdentifier appIdentifier, VisualizationOptions options, CallbackOptions callback, Engine.ISession session);

        public Uri GetSingleViewUrl()
        {
            var qix = Connection.GarvovexConnection;
            var session = qix.Session;
            var appId = session.AppIdentifier;
            var sc = qix.ServerUri;
            var url = makeUrl(appId, VisualizationOptions.Manipulation | VisualizationOptions.Sheet, CallbackOptions.None, session);
            var isHttps = sc.Scheme == "wss";
            // A wss server gives https with the default port; any other scheme gives http with the
            // server's port. The snapshot id is appended with "&", so the MakeUrl result must
            // already carry a query string.
            return new Uri($"http{(isHttps ? "s" : "")}://{sc.Host}{(isHttps ? "" : ":" + sc.Port)}{url}&snapshot={_snapshot.Id}");
        }

        void IImageUrlObject.GetUrlComponents(out Type objectType, out string appId, out string identity, out string objId)
        {
            objectType = GetType();
            var session = Connection.GarvovexConnection.Session;
            identity = session.SessionToken;
            identity = identity.Contains("/identity/") ? identity.Split(new[] { "/identity/" }, StringSplitOptions.None).Last() : null;
            appId = session.AppIdentifier.AppId;
            objId = _snapshot.Id;
        }
    }
}
