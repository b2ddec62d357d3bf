using System;
using System.Collections.Generic;
using System.Configuration;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Services
{
    /// <summary>A metadata service that tells which capabilities the connector has for a connection.</summary>
    public interface IConnectorCapabilitiesInfo
    {
        ConnectorCapabilities GetCapabilities(ConnectionProperties connectionProperties);
    }

    /// <summary>A metadata service that counts a table's rows (the RowCountCapability).</summary>
    public interface IRowCountCapability
    {
        long GetRowCount(ISourceConnection sourceConnection, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, EngineCallContext engineCallContext,
            GetFieldMetadataParameters getFieldMetadataParameters);
    }

    /// <summary>A metadata service that reports a table's primary key and relationships.</summary>
    public interface ITableKeyInfoService
    {
        TableKeyInfo GetTableKeyInfo(IConnectionProperties connectionProperties, string tableName, IEnumerable<string> tableQualifiers, TableInfo tableInfo);
    }

    /// <summary>How the product the connector runs in is installed.</summary>
    public enum InstallationMode
    {
        Desktop,
        OnPrem,
        VanillaEnterprise
    }

    /// <summary>
    /// The connector's environment: InitEnvironment prepares it once at start; the installation
    /// mode comes from the "InstallationMode" app setting (Desktop when unset).
    /// </summary>
    public abstract class EnvironmentManager
    {
        public const string InstallationModeSettingName = "InstallationMode";

        public abstract void InitEnvironment();

        public virtual InstallationMode GetInstallationMode()
        {
            var setting = ConfigurationManager.AppSettings[InstallationModeSettingName];
            return Enum.TryParse(setting, true, out InstallationMode mode) ? mode : InstallationMode.Desktop;
        }
    }
}
