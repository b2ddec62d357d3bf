/*
 * Static helpers that derive and convert the ids used to address connectors. A source id is read
 * from the connection's "sourceType" property. File sources are marked by the "File_" prefix,
 * which GetFileSourceId adds and GetConnectorId strips, so file and standard sources map back to
 * one connector id. Most helpers throw a QwcException on null or empty input instead of returning
 * a default.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using System;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public static class QwcIntegratedHelpers
    {
        public static readonly string FileSourcePrefix = "File_";

        /// <summary>
        /// Pairs a connector id with the source id it was derived from, as returned by
        /// GetConnectorIds.
        /// </summary>
        public class ConnectorIds
        {
            public string ConnectorId { get; }
            public string SourceId { get; }

            public ConnectorIds(string connectorId, string sourceId)
            {
                ConnectorId = connectorId;
                SourceId = sourceId;
            }
        }

        /// <summary>
        /// Only logs, and the caller goes on with the given tenant id. A separate warning is
        /// written when the id equals the literal "101010".
        /// </summary>
        public static void CheckTenantId(string tenantId, IQwcLogger logger, string source)
        {
            if (string.IsNullOrEmpty(tenantId))
            {
                logger.Warn(source, "Creating types which expect a TenantId but TenantId is empty.");
            }
            else if (tenantId == "101010")
            {
                logger.Warn(source, "Creating types which expect a TenantId but TenantId is 101010 (special version).");
            }
        }

        /// <summary>
        /// Throws instead of returning null at each of three steps: when the properties are
        /// missing, when the "sourceType" property is missing, or when its value is empty.
        /// </summary>
        public static string GetSourceId(this IConnectionProperties connectionProperties)
        {
            if (connectionProperties == null)
                throw new QwcException("connectionProperties is null!");
            Property sourceProperty = connectionProperties.GetConnectionProperty("sourceType");
            if (sourceProperty == null)
                throw new QwcException("sourceProperty is null!");
            string sourceId = sourceProperty.Value;
            if (string.IsNullOrEmpty(sourceId))
                throw new QwcException("sourceId is null or empty!");
            return sourceId;
        }

        /// <summary>The connection's source id, or sourceId when the connection names none.</summary>
        public static string GetSourceId(string sourceId, IConnectionProperties connectionProperties)
        {
            return connectionProperties?.GetConnectionProperty("sourceType")?.Value ?? sourceId;
        }

        public static bool IsFileSource(string sourceId)
        {
            if (string.IsNullOrEmpty(sourceId))
                throw new QwcException("sourceId is null or empty!");
            // Case-sensitive: "File_X" is a file source, "file_X" is not.
            return sourceId.StartsWith(FileSourcePrefix);
        }

        public static string GetFileSourceId(string connectorId)
        {
            if (string.IsNullOrEmpty(connectorId))
                throw new QwcException("connectorId is null or empty!");
            return $"{FileSourcePrefix}{connectorId}";
        }

        public static string GetConnectorId(this string sourceId)
        {
            if (string.IsNullOrEmpty(sourceId))
                throw new QwcException("sourceId is null or empty!");
            // For example, "File_Dropbox" gives "Dropbox", and "Dropbox" is returned unchanged. So
            // GetConnectorId(GetFileSourceId(id)) returns id.
            return sourceId.StartsWith(FileSourcePrefix) ? sourceId.Substring(FileSourcePrefix.Length) : sourceId;
        }

        public static ConnectorIds GetConnectorIds(IConnectionProperties connectionProperties)
        {
            // Throws through GetSourceId when the connection has no usable source id.
            string sourceId = GetSourceId(connectionProperties);
            return new ConnectorIds(GetConnectorId(sourceId), sourceId);
        }

        public static string BuildTableLoadLogMsg(string sourceId, string tableName)
        {
            return $"Qwc Integrated Table loaded:{sourceId}:{tableName}";
        }
    }
}
