/*
 * Wraps an engine sheet and supplies its single-view URL, plus the URL parts taken from the
 * current session.
 */
using System;
using System.Linq;
using Garvovex.Engine.Extensions;
using Garvovex.Printing.Sense.Core.Util;
using SelneTro.Client;
using SelneTro.JsonRpc;

namespace Garvovex.Printing.Sense.Connection
{
    class Sheet: BaseObject, IImageUrlObject
    {
        private readonly ISheet _sheet;

        public Sheet(Connection connection, ISheet sheet): base(connection)
        {
            _sheet = sheet;
        }

        Uri IImageUrlObject.GetSingleViewUrl()
        {
            return _sheet.SingleUrl( VisualizationOptions.Manipulation | VisualizationOptions.Sheet);
        }

        void IImageUrlObject.GetUrlComponents(out Type objectType, out string appId, out string identity, out string objId)
        {
            objectType = GetType();
            var session = Connection.GarvovexConnection.Session;
            identity = session.SessionToken;
            // The identity is the text after the last "/identity/" marker in the session token, or
            // null when the token lacks it.
            identity = identity.Contains("/identity/") ? identity.Split(new[] { "/identity/" }, StringSplitOptions.None).Last() : null;
            appId = session.AppIdentifier.AppId;
            objId = _sheet.Id;
        }
    }
}
