/*
 * Chooses the Dropbox permission scopes for a connector context. The three contexts in
 * WriteContexts get the read scopes plus files.content.write, and every other context gets
 * read-only scopes.
 */
using System.Collections.Generic;
using APIConnectorInterfaces;

namespace DropboxConnector
{
    public class ScopeProvider
    {

        private static readonly string[] READ_ONLY_SCOPES = {
            "account_info.read", //<---required for OAuth2 getting account id.
            "files.metadata.read",
            "sharing.read",
            "files.content.read"
        };


        private static readonly string[] READ_WRITE_SCOPES = {
            "account_info.read", //<---required for OAuth2 getting account id.
            "files.metadata.read",
            "sharing.read",
            "files.content.read",
            "files.content.write",
        };


        private static readonly List<IConnectorContext> WriteContexts = new List<IConnectorContext>
        {
            ConnectorContext.Standalone,
            ConnectorContext.QCS_WSP,
            ConnectorContext.QSEoK_WSP
        };


        /// <summary>
        /// A context counts as writable only if Contains finds it equal to one of the three listed
        /// entries. The arrays returned are shared static instances, not copies.
        /// </summary>
        public IEnumerable<string> Get(IConnectorContext connectorContext)
        {
            if (WriteContexts.Contains(connectorContext)) return READ_WRITE_SCOPES;
            return READ_ONLY_SCOPES;

        }
    }
}
