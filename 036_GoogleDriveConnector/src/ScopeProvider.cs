using System.Collections.Generic;
using APIConnectorInterfaces;

namespace GoogleDriveConnector
{
    /// <summary>
    /// The Google scopes the connector asks for, by context: as Dropbox's, the contexts that store
    /// files get write access, the others read-only access.
    /// </summary>
    public class ScopeProvider
    {
        private static readonly string[] READ_ONLY_SCOPES = {
            "https://www.googleapis.com/auth/userinfo.email",
            "https://www.googleapis.com/auth/drive.readonly",
            "https://www.googleapis.com/auth/spreadsheets.readonly"
        };

        private static readonly string[] READ_WRITE_SCOPES = {
            "https://www.googleapis.com/auth/userinfo.email",
            "https://www.googleapis.com/auth/drive",
            "https://www.googleapis.com/auth/spreadsheets"
        };

        private static readonly List<IConnectorContext> WriteContexts = new List<IConnectorContext>
        {
            ConnectorContext.Standalone,
            ConnectorContext.QCS_WSP,
            ConnectorContext.QSEoK_WSP,
            ConnectorContext.QSEoW_WSP
        };

        public IEnumerable<string> Get(IConnectorContext connectorContext)
        {
            return WriteContexts.Contains(connectorContext) ? READ_WRITE_SCOPES : READ_ONLY_SCOPES;
        }
    }
}
