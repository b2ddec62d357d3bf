using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.Common.Metadata;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.DataContracts
{
    /// <summary>A reply to a JSON request; it reports success unless a command says otherwise.</summary>
    [DataContract]
    public class DataContractResponse : Sdk.Commands.DataContractResponse
    {
        public DataContractResponse()
        {
            // A command must set Success to false to report a failure.
            Success = true;
        }
    }

    /// <summary>
    /// Exists so that Adapt.As can turn the new SDK's Property into this type.
    /// </summary>
    [DataContract]
    public class Property : Sdk.DataContracts.Property
    {
    }

    /// <summary>The values of one connection (see the new SDK's); a property is read as this SDK's Property.</summary>
    [DataContract]
    public class ConnectionProperties : Sdk.DataContracts.ConnectionProperties, IConnectionProperties
    {
        Property IConnectionProperties.GetConnectionProperty(string name)
        {
            // Reached only through the interface. A null from the base stays null.
            return Adapt.As<Property>(GetConnectionProperty(name));
        }
    }

    [DataContract]
    public class FieldInfo : Sdk.DataContracts.FieldInfo
    {
        public FieldInfo(string name, string tableName, string type, string nativeName) : base(name, tableName, type, nativeName)
        {
        }
    }

    [DataContract]
    public class TableInfo : Sdk.DataContracts.TableInfo
    {
        public TableInfo()
        {
        }

        public TableInfo(string tableName, string[] tableQualifiers) : base(tableName, tableQualifiers)
        {
        }
    }

    [DataContract]
    public class HierarchicalTableInfo : Sdk.DataContracts.HierarchicalTableInfo
    {
    }

    [DataContract]
    public class NameValuePair : Sdk.DataContracts.NameValuePair
    {
        public NameValuePair(string name) : base(name)
        {
        }
    }

    [DataContract]
    public class PreviewDataRow : Sdk.DataContracts.PreviewDataRow
    {
        public PreviewDataRow(List<string> values) : base(values)
        {
        }
    }

    public class CustomParametersDictionary : Sdk.DataContracts.CustomParametersDictionary
    {
    }
}
