/*
 * Answers metadata browsing requests for the Salesforce connector. Container and owner lists come
 * from a connection string built by SfdcHelper. Table and field lists also need a new SfdcHelper
 * that is logged in first and then passed to SFDCMetadataUtils. Every request casts the generic
 * connection properties to SFDCConnectionProperties, so any other implementation causes an
 * InvalidCastException. No helper is kept between calls, so each GetTables or GetFields call logs
 * in again.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SFDC.Core;
using Garvovex.Connectors.SFDC.DataContracts;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SFDC.Services
{
    public class SfdcMetadataService : ISourceMetadataService
    {
        /// <summary>
        /// Used both to build connection strings and to construct helpers.
        /// </summary>
        private readonly IOAuthHelper _oauthService;

        public SfdcMetadataService(IOAuthHelper oauthService)
        {
            _oauthService = oauthService;
        }

        /// <summary>
        /// No login happens here. Only the connection string is passed on, with null as the second
        /// argument.
        /// </summary>
        public IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties,  EngineCallContext engineCallContext)
        {
            SFDCConnectionProperties sfdcConnectionProp = (SFDCConnectionProperties)connectionProperties;
            string sfdcConnectionString = GetSFDCConnectionString(sfdcConnectionProp);
            return SFDCMetadataUtils.GetDatabases(sfdcConnectionString, null);
        }

        public IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties,
            GetOwnerMetadataParameters parameters,  EngineCallContext engineCallContext)
        {
            var sfdcConnectionProp = (SFDCConnectionProperties)connectionProperties;
            string sfdcConnectionString = GetSFDCConnectionString(sfdcConnectionProp);
            return SFDCMetadataUtils.GetOwners(sfdcConnectionString, null, parameters.ContainerName);
        }

        public IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties,
            GetTableMetadataParameters parameters,  EngineCallContext engineCallContext)
        {
            var sfdcConnectionProp = (SFDCConnectionProperties)connectionProperties;
            // A new helper is created for each call and tied to this call's engine context.
            var _helper = new SfdcHelper(sfdcConnectionProp, _oauthService, engineCallContext);
            LoginIfNecessary(sfdcConnectionProp, _helper);
            string sfdcConnectionString = GetSFDCConnectionString(sfdcConnectionProp);
            return SFDCMetadataUtils.GetTables(sfdcConnectionString, null, parameters.ContainerName, parameters.OwnerName, _helper);
        }

        /// <summary>
        /// Despite its name, it calls Login every time. Credentials are validated only for
        /// user/password authentication. The password and token are joined with no separator and
        /// sent as one string, so password "abc" and token "XYZ" give "abcXYZ". Proxy settings are
        /// assigned before Login so that the login goes through them.
        /// </summary>
        public void LoginIfNecessary(SFDCConnectionProperties connectionProperties, SfdcHelper _helper)
        {
            var loginParams = new LoginParameters(connectionProperties);
            if (connectionProperties.Authenticator == AuthenticationMode.UserPass)
                loginParams.Validate(false);

            _helper.ProxySettings = new ProxySettings(connectionProperties);
            _helper.Login(loginParams.UserId, string.Format("{0}{1}", loginParams.Password, loginParams.Token), loginParams.Url);
        }

        public IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties,
            GetFieldMetadataParameters parameters,  EngineCallContext engineCallContext)
        {
            var sfdcConnectionProp = (SFDCConnectionProperties)connectionProperties;

            var _helper = new SfdcHelper(sfdcConnectionProp, _oauthService, engineCallContext);
            LoginIfNecessary(sfdcConnectionProp, _helper);
            string sfdcConnectionString = GetSFDCConnectionString(sfdcConnectionProp);

            return SFDCMetadataUtils.GetFields(sfdcConnectionString, null, parameters.ContainerName, parameters.OwnerName, parameters.TableName, _helper);
        }

        /// <summary>
        /// Maps the property name to a lookup. "database" lists containers, "owner" lists owners
        /// for the container named in the parameters, and any other name gives an empty list. Both
        /// lookups run with the unavailable engine context. The page token is always null, so
        /// results come back as a single page.
        /// </summary>
        public ItemsData GetItemsByProperty(ICommandContext context, IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName, string tableKey = null)
        {
            IEnumerable<NameValuePair> items;
            string nextPageToken = null;

            if (propertyName == "database")
            {
                items = GetContainerNames(connectionProperties, EngineCallContext.UnavailableEngineCallContext).Select(name => new NameValuePair(name));
            }
            else if (propertyName == "owner")
            {
                items = GetOwnerNames(connectionProperties, GetOwnerMetadataParameters.Create(parameters), EngineCallContext.UnavailableEngineCallContext).Select(name => new NameValuePair(name));
            }
            else
            {
                items = new List<NameValuePair>();
            }

            return new ItemsData(items, nextPageToken);
        }

        private string GetSFDCConnectionString(SFDCConnectionProperties connectionProperties)
        {
            return SfdcHelper.GetSfdcConnectionString(connectionProperties, _oauthService);
        }

        /// <summary>
        /// Returns a new, default-constructed SourceInfoMetadata with nothing connector-specific
        /// filled in.
        /// </summary>
        public SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties,  EngineCallContext engineCallContext)
        {
            return new SourceInfoMetadata();
        }

        /// <summary>
        /// Hierarchy browsing and global table properties both throw NotSupportedException for this
        /// connector.
        /// </summary>
        public IEnumerable<HierarchicalTableInfo> GetTableHierarchy(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, out bool completeHierarchyLoad)
        {
            throw new System.NotSupportedException();
        }

        public IEnumerable<Property> GetGlobalTableProperties(IConnectionProperties connectionProperties, CustomParametersDictionary parameters)
        {
            throw new System.NotSupportedException();
        }
    }
}
