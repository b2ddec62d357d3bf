/*
 * Wraps an engine generic object and supplies what is needed to show it on its own. That is a
 * single-view URL with manipulation and sheet options, and the parts of such a URL taken from the
 * current session.
 */
using System;
using System.Linq;
using Garvovex.Engine.Extensions;
using Garvovex.Printing.Sense.Core.Util;
using SelneTro.JsonRpc;

namespace Garvovex.Printing.Sense.Connection
{
    /// <summary>
    /// Provides methods that generic objects in a Garvovex app provide
    /// </summary>
    class GenericObject : BaseObject, IImageUrlObject
    {
        private readonly Engine.GenericObject _object;

        public GenericObject(Connection connection, Engine.GenericObject @object) : base(connection)
        {
            _object = @object;
        }

        Uri IImageUrlObject.GetSingleViewUrl()
        {
            return _object.SingleUrl(VisualizationOptions.Manipulation | VisualizationOptions.Sheet);
        }

        void IImageUrlObject.GetUrlComponents(out Type objectType, out string appId, out string identity, out string objId)
        {
            objectType = GetType();
            var session = Connection.GarvovexConnection.Session;
            identity = session.SessionToken;
            // The identity is the text after the last "/identity/" in the session token, or null
            // when the token has no such marker. For example, "a/identity/b" yields "b".
            identity = identity.Contains("/identity/") ? identity.Split(new[] { "/identity/" }, StringSplitOptions.None).Last() : null;
            appId = session.AppIdentifier.AppId;
            objId = _object.Id;
        }
    }
}
