using System.Data.Odbc;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.Odbc.DataContracts;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class GetAuthenticateUrlCommand : GetAuthenticateUrlCommandBase
    {
        protected readonly IOAuthHelper oauthService;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAuthenticateUrlCommand"/> class.
        /// </summary>
        /// <param name="connectionPropertiesFactory">The connector specific connection properties factory</param>
        /// <param name="sourceMetadataService">The connector specific source metadata service</param>
        /// <param name="connectorMetadataService">The connector specific metadata service</param>
        /// <param name="oauthService">The connector specific OAuth service implementation</param>
        public GetAuthenticateUrlCommand(IConnectionPropertiesFactory connectionPropertiesFactory, ISourceMetadataService sourceMetadataService, IConnectorMetadataService connectorMetadataService, IOAuthHelper oauthService)
            : base(sourceMetadataService, connectionPropertiesFactory, connectorMetadataService)
        {
            this.oauthService = oauthService;
        }

        /// <summary>
        /// Gets the authentication URL.
        /// </summary>
        /// <param name="connectionProperties">The connection properties.</param>
        /// <returns>OAuth authenticate URL</returns>
        public override string GetUrl(ICommandContext commandContext, string sourceId, ConnectionProperties connectionProperties)
        {
            // The cast assumes ODBC properties; other property types yield null and a
            // NullReferenceException.
            var oAuthServer = (connectionProperties as OdbcConnectionProperties).GetOAuthServerSettings();
            // Databricks sign-in needs a tenant, so this check comes before the generic URL and
            // client checks.
            if(connectionProperties.GetStringValue("driver") == "databricks" && string.IsNullOrEmpty(connectionProperties.GetStringValue("TenantId")))
            {
                throw new System.Exception(LocalizableResources.TenantId_is_required_Databricks);
            }

            if (string.IsNullOrEmpty(oAuthServer.AuthorizeUrl))
            {
                throw new System.Exception("Authorize Url is required");
            }
            if (string.IsNullOrEmpty(oAuthServer.ClientId))
            {
                throw new System.Exception("Client Id is required");
            }
            // The redirect URL is always replaced with the helper's default, so a configured one
            // is ignored. It must equal the one used in GetTokenCommand for the code exchange to
            // succeed.
            oAuthServer.RedirectUrl = oauthService.DefaultRedirectUrl;            
            return oauthService.GetAuthorizeUrl(oAuthServer, commandContext.EngineCallContext);
        }
    }
}
