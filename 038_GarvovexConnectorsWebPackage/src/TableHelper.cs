/*
 * Wraps the parameters of one connector table request. It checks the source and table against an
 * ISourceFilter, resolves the connection check table and the requested table definition, and
 * derives two filtered parameter sets from the request's name-value collection.
 * BuildRequestPackage sends the URL set, SaveSettings writes the settings set to an
 * ISettingsStorer, and ValidateProperties rejects user properties that name connection parameters.
 * Parameter definitions come from the requested table when one was found and from the connection
 * check table otherwise. Values marked Encrypted are passed through a NullEncryptor instead of the
 * request's encryptor.
 */
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using Garvovex.Connectors.WebPackage.QWC;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;

namespace Garvovex.Connectors.WebPackage
{
    public class TableHelper
    {
        /// <summary>
        /// For a connection check: after the source passes the filter, exactly one allowed
        /// connection check table must exist, or Single throws InvalidOperationException; the
        /// helper then has no separate table and uses that table's name.
        /// </summary>
        public static TableHelper Create(ISourceFilter sourceFilter, IAPIConnector connector, string sourceId, NameValueCollection parameters, IEncryptor encryptor, eEnvironment environment)
        {
            if (!sourceFilter.Allow(sourceId))
            {
                ExceptionHelper.ThrowUnsupportedSourceException(sourceId);
            }

            var connectionTable = connector.GetTableSet().TablesAndLinkedTables.Single(t => t.IsConnectionCheckTable && sourceFilter.Allow(sourceId, t.Name));
            return new TableHelper(connectionTable, null, connectionTable.Name, parameters, encryptor, environment);
        }

        /// <summary>
        /// The connection check table is resolved first, so a connector without exactly one allowed
        /// check table fails even for ordinary table requests. A table name the filter rejects
        /// throws, while an allowed name that matches no definition leaves the table null, and
        /// parameters are then looked up on the connection check table.
        /// </summary>
        public static TableHelper Create(ISourceFilter sourceFilter, IAPIConnector connector, string sourceId, string tableName, NameValueCollection parameters, IEncryptor encryptor, eEnvironment environment = eEnvironment.DataRequest)
        {
            if (!sourceFilter.Allow(sourceId))
            {
                ExceptionHelper.ThrowUnsupportedSourceException(sourceId);
            }

            var connectionTable = connector.GetTableSet().TablesAndLinkedTables.Single(t => t.IsConnectionCheckTable && sourceFilter.Allow(sourceId, t.Name));

            if (!sourceFilter.Allow(sourceId, tableName))
            {
                ExceptionHelper.ThrowUnsupportedTableException(connector.ConnectorId, tableName);
            }
            var table = connector.GetTableSet().TablesAndLinkedTables.SingleOrDefault(t => t.Name == tableName);

            return new TableHelper(connectionTable, table, tableName, parameters, encryptor, environment);
        }

        /// <summary>
        /// Used by EncryptIfNecessary for all output values; the encryptor passed to Create only
        /// decrypts incoming OAuth values.
        /// </summary>
        private readonly IEncryptor _standaloneCompatibilityEncryptor = new APIConnectorInterfaces.Implementations.NullEncryptor();

        private TableHelper(TableDefinition connectionTable, TableDefinition table, string tableName, NameValueCollection parameters, IEncryptor encryptor, eEnvironment environment)
        {
            TableSanityChecks(table);

            _connectionTable = connectionTable;
            _table = table;
            _tableName = tableName;
            _parameters = parameters;
            _paramEncryptor = encryptor;
            _environment = environment;
        }

        /// <summary>A table of the metadata files marked raw output (see QwcTableInfo).</summary>
        public static bool IsRawTable(Garvovex.Connectors.SDK.Common.DataContracts.TableInfo table)
        {
            // True only when the property holds a boxed bool true; a missing property or a value
            // of another type gives false.
            return table.GetCustomProperty("isRawOutput") is bool isRaw && isRaw;
        }

        /// <summary>A table of the metadata files marked as the connection check (see QwcTableInfo).</summary>
        public static bool IsConnectionCheckTable(Garvovex.Connectors.SDK.Common.DataContracts.TableInfo table)
        {
            return table.GetCustomProperty("IsConnectionCheckTable") is bool isCheck && isCheck;
        }

        private static void TableSanityChecks(TableDefinition table)
        {
            if (table != null && table.SpecialTableRequirements != null)
            {
                foreach (var tableRequirement in table.SpecialTableRequirements)
                {
                }
            }
        }
        private readonly TableDefinition _connectionTable;
        private readonly TableDefinition _table;
        private readonly string _tableName;
        private readonly NameValueCollection _parameters;
        private readonly IEncryptor _paramEncryptor;

        private readonly eEnvironment _environment;

        private static readonly IEnumerable<eSpecialTableRequirement> SpecialTableRequirementsProhibitedInIntegrated = new List<eSpecialTableRequirement>
            {
                eSpecialTableRequirement.ResourceTable,
                eSpecialTableRequirement.ObjectTypeTable,
                eSpecialTableRequirement.SaveObjectTable,
                eSpecialTableRequirement.AnalyticTable
            };

        public RequestPackage BuildRequestPackage(string appId, eResponseFormat responseFormat, ITableWriter tableWriter, QwcProgress progress)
        {
            var urlParams = GetActualUrlParams();
            var additionalRequestInfo = new AdditionalRequestInfo(appId: appId, requestType: eRequestType.Default, userHostAddress: null, format: responseFormat);
            return new RequestPackage(_tableName, _environment, true, urlParams, tableWriter, progress, additionalRequestInfo);
        }

        /// <summary>
        /// Reads _table.Parameters, so it needs a found table definition. Keys of connection
        /// parameters, including their OAuth keys, may not be set as properties: any match is
        /// logged at trace with the names and then thrown without them. Names that are not keys of
        /// the table's own parameters only produce a warning.
        /// </summary>
        public void ValidateProperties(IEnumerable<string> propertyNamesFromUserRequest, IQwcLogger connectorLogger)
        {
            var connectionParameters = _connectionTable.Parameters.Select(p => p.Parameter).Where(p => p.IsConnectionParam);
            var connectionParameterKeys = new List<string>();
            connectionParameterKeys.AddRange(connectionParameters.SelectMany(p => p.OAuthKeys));
            connectionParameterKeys.AddRange(connectionParameters.SelectMany(p => p.AllKeys));

            var tableParameters = _table.Parameters.Select(p => p.Parameter).Where(p => !p.IsConnectionParam);

            var tableParameterKeys = tableParameters.SelectMany(p => p.AllKeys);

            // Compared with InvariantCultureIgnoreCase, so "ClientId" and "clientid" match the
            // same key.
            var invalidProperties = propertyNamesFromUserRequest.Where(p => connectionParameterKeys.Contains(p, StringComparer.InvariantCultureIgnoreCase));
            if (invalidProperties.Any())
            {
                connectorLogger.Trace(this, "Table request contains one or more invalid PROPERTIES (" + invalidProperties.EXT_Join(",") + ")");
                throw new APIConnectorInterfaces.Exceptions.QwcException("Table request contains one or more invalid PROPERTIES.");
            }

            // A name can be both a connection key and unknown here, but the throw above comes
            // first.
            var unknownProperties = propertyNamesFromUserRequest.Where(p => !tableParameterKeys.Contains(p, StringComparer.InvariantCultureIgnoreCase));
            if (unknownProperties.Any())
            {
                connectorLogger.Warn(this, string.Format("Table contains the following {0} invalid PROPERTIES {1}", unknownProperties.Count(), unknownProperties.EXT_Join(",")));
            }
        }

        public void SaveSettings(ISettingsStorer settings)
        {
            // Values here have already passed EncryptIfNecessary, so the storer receives them in
            // the form the compatibility encryptor produced.
            var properties = GetActualSettingsParams();
            foreach (var key in properties.AllKeys)
            {
                var val = properties[key];
                settings.SaveSetting(key, val);
            }
        }

        public void ValidateConnectionCheckTable(DataTable dataTable)
        {
            // Delegates to the connection check table's definition, whichever table the helper was
            // made for.
            _connectionTable.ValidateConnectionCheckTable(dataTable);
        }

        /// <summary>
        /// OAuth keys are always included, decrypted with _paramEncryptor and then re-encrypted
        /// through EncryptIfNecessary. An empty value is added as is. Other parameters are skipped
        /// in SelneTro, and otherwise kept only in NotUsed mode.
        /// </summary>
        private NameValueCollection GetActualUrlParams()
        {
            var properties = new NameValueCollection();
            foreach (var param in _parameters.AllKeys)
            {
                // "sourceType" is never forwarded, whatever the table defines.
                if (param == "sourceType")
                {
                    continue;
                }

                var parameter = GetParameter(param);

                // Request keys that no parameter definition lists are dropped.
                if (parameter == null)
                {
                    continue;
                }

                if (parameter.HasOAuthKeys)
                {
                    // The values are read by the parameter's OAuth keys, not by the request key
                    // that matched, so any one of the parameter's keys brings in all of its OAuth
                    // keys.
                    foreach (var key in parameter.OAuthKeys)
                    {
                        var val = _parameters[key];
                        if (!string.IsNullOrEmpty(val))
                        {
                            // Incoming OAuth values arrive encrypted with the request's encryptor;
                            // they leave either plain or passed through the compatibility
                            // encryptor, depending on parameter.Encrypted.
                            val = _paramEncryptor.Decrypt(val);
                            val = EncryptIfNecessary(parameter.Encrypted, val);
                        }
                        properties.Add(key, val);
                    }
                    continue;
                }

                // not relevant in QS
                if (_environment == eEnvironment.SelneTro)
                {
                    continue;
                }

                if (!parameter.HasInputParameterMode(eInputParameterMode.NotUsed))
                {
                    continue;
                }

                // INCLUDE            
                var val2 = _parameters[param];
                properties.Add(param, EncryptIfNecessary(parameter.Encrypted, val2));
            }
            return properties;
        }

        /// <summary>
        /// OAuth parameters are never saved as settings. In SelneTro every other known parameter
        /// is saved; elsewhere only SingleUse or Mashup ones are.
        /// </summary>
        private NameValueCollection GetActualSettingsParams()
        {
            var properties = new NameValueCollection();
            foreach (var param in _parameters.AllKeys)
            {
                if (param == "sourceType")
                {
                    continue;
                }

                var parameter = GetParameter(param);

                if (parameter == null)
                {
                    continue;
                }

                if (parameter.HasOAuthKeys)
                {
                    continue;
                }

                if (_environment == eEnvironment.SelneTro)
                {
                    // INCLUDE
                }
                else
                {
                    if (!parameter.HasInputParameterMode(eInputParameterMode.SingleUse) && !parameter.HasInputParameterMode(eInputParameterMode.Mashup))
                    {
                        continue;
                    }

                    // INCLUDE
                }

                var val = _parameters[param];
                properties.Add(param, EncryptIfNecessary(parameter.Encrypted, val));
            }
            return properties;
        }

        /// <summary>
        /// Returns the first parameter whose keys contain parameterKey under the default,
        /// case-sensitive string comparison, or null when none does. The search uses the connection
        /// check table only when no table definition was found.
        /// </summary>
        private ParameterBase GetParameter(string parameterKey)
        {
            ParameterBase param = null;
            foreach (var p in (_table ?? _connectionTable).Parameters) // table parameters will contains all connection parameters anyway.
            {
                if (p.Parameter.AllKeys.Contains(parameterKey))
                {
                    param = p.Parameter;
                    break;
                }
            }
            return param;
        }

        private string EncryptIfNecessary(bool needsEncrypting, string value)
        {
            if (needsEncrypting)
            {
                // Only the compatibility encryptor is applied here, never _paramEncryptor.
                return _standaloneCompatibilityEncryptor.Encrypt(value);
            }
            return value;
        }
    }
}
