/*
 * Answers metadata queries for the SFDC connector: container (database) names, owners, tables and
 * fields. Each query turns the connection properties into a connection string and delegates to
 * SFDCMetadataUtils. Table and field lookups first log the shared SfdcHelper in with the
 * connection's credentials and proxy settings, then hand that helper to the utilities. Container
 * and owner lookups pass no helper. GetItemsByProperty routes generic property lookups to the
 * container or owner queries.
 */
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.SFDC.Core;
using Garvovex.Connectors.SFDC.DataContracts;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.SFDC.Services
{
    public class SFDCMetadataService : ISourceMetadataService
    {
        /// <summary>
        /// Holds the state set by LoginIfNecessary. GetTables and GetFields pass it to
        /// SFDCMetadataUtils.
        /// </summary>
        private SfdcHelper _helper = new SfdcHelper();

        public SFDCMetadataService()
        {

        }

        public IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties)
        {
            // No helper is passed, and no login is done before this call.
            var connections = SFDCMetadataUtils.GetDatabases(GetSFDCConnectionString(connectionProperties), null);

            return connections;
        }

        public IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties,
                                                 GetOwnerMetadataParameters parameters)
        {
            var owners = SFDCMetadataUtils.GetOwners(GetSFDCConnectionString(connectionProperties), null,
                                                     parameters.ContainerName);
            return owners;
        }

        public IEnumerable<Common.DataContracts.TableInfo> GetTables(IConnectionProperties connectionProperties,
                                                                     GetTableMetadataParameters parameters)
        {
            LoginIfNecessary(connectionProperties);
            var tables = SFDCMetadataUtils.GetTables(GetSFDCConnectionString(connectionProperties),
                                                     null,
                                                     parameters.ContainerName,
                                                     parameters.OwnerName,
                                                     _helper);

            return tables;
        }

        public void LoginIfNecessary(IConnectionProperties connectionProperties)
        {
            var loginParams = new LoginParametrs(connectionProperties);
            _helper.ProxySettings = new ProxySettings(connectionProperties);
            // The password sent has the token appended, so password "abc" with token "XYZ" gives
            // "abcXYZ". Proxy settings are assigned before Login is called.
            _helper.Login(loginParams.UserId, string.Format("{0}{1}", loginParams.Password, loginParams.Token), loginParams.Url);
        }

        public IEnumerable<Common.DataContracts.FieldInfo> GetFields(IConnectionProperties connectionProperties,
                                                                     GetFieldMetadataParameters parameters)
        {
            LoginIfNecessary(connectionProperties);
            var tables = SFDCMetadataUtils.GetFields(GetSFDCConnectionString(connectionProperties),
                                                     null,
                                                     parameters.ContainerName,
                                                     parameters.OwnerName,
                                                     parameters.TableName,
                                                     _helper);
            return tables;
        }

        public System.Collections.Generic.IEnumerable<Common.DataContracts.NameValuePair> GetItemsByProperty(IConnectionProperties connectionProperties,
                                                                                                             CustomParametersDictionary parameters, string propertyName)
        {
            // Only "database" and "owner" are recognised, and the comparison is case-sensitive.
            // Any other name yields an empty list rather than an error.
            if (propertyName == "database")
            {
                return GetContainerNames(connectionProperties).Select(name => new Common.DataContracts.NameValuePair(name));
            }

            if (propertyName == "owner")
                return GetOwnerNames(connectionProperties, GetOwnerMetadataParameters.Create(parameters)).Select(name => new Common.DataContracts.NameValuePair(name));

            return new List<Common.DataContracts.NameValuePair>();
        }

        private string GetSFDCConnectionString(IConnectionProperties connectionProperties)
        {
            // Callers must pass SFDCConnectionProperties. For any other type the as-cast yields
            // null and the call throws NullReferenceException.
            return (connectionProperties as SFDCConnectionProperties).ToSourceConnectionString();
        }


        public SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties)
        {
            // Returns a fresh default instance with no source information filled in.
            return new SourceInfoMetadata();
        }

        public IEnumerable<Common.DataContracts.HierarchicalTableInfo> GetTableHierarchy(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, out bool completeHierarchyLoad)
        {
            throw new System.NotImplementedException();
        }
    }
}
