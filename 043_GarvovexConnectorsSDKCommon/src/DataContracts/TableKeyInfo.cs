using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.SDK.Common.DataContracts
{
    /// <summary>A table's primary key and its relationships to other tables, as the source reports them.</summary>
    [DataContract]
    public class TableKeyInfo
    {
        public TableKeyInfo(string tableName)
        {
            TableName = tableName;
            TableRelationships = new List<TableRelationshipInfo>();
        }

        [DataMember(Name = "tableName")]
        public string TableName { get; set; }

        /// <summary>Where the table lives (e.g. "database.owner").</summary>
        [DataMember(Name = "metadataScope", EmitDefaultValue = false)]
        public string MetadataScope { get; set; }

        /// <summary>Null when the table has none.</summary>
        [DataMember(Name = "primaryKey", EmitDefaultValue = false)]
        public TableKeyReference PrimaryKey { get; set; }

        [DataMember(Name = "tableRelationships")]
        public List<TableRelationshipInfo> TableRelationships { get; set; }
    }

    /// <summary>The key fields of a table: one (SingleKeyTableReference) or several in key order (CompoundKeyTableReference).</summary>
    [DataContract]
    [KnownType(typeof(SingleKeyTableReference)), KnownType(typeof(CompoundKeyTableReference))]
    public abstract class TableKeyReference
    {
        protected TableKeyReference(string tableName)
        {
            TableName = tableName;
        }

        [DataMember(Name = "tableName")]
        public string TableName { get; set; }
    }

    [DataContract]
    public class SingleKeyTableReference : TableKeyReference
    {
        public SingleKeyTableReference(string tableName, string keyFieldName) : base(tableName)
        {
            KeyFieldName = keyFieldName;
        }

        [DataMember(Name = "keyFieldName")]
        public string KeyFieldName { get; set; }
    }

    [DataContract]
    public class CompoundKeyTableReference : TableKeyReference
    {
        public CompoundKeyTableReference(string tableName) : base(tableName)
        {
            KeyFieldNames = new List<string>();
        }

        [DataMember(Name = "keyFieldNames")]
        public List<string> KeyFieldNames { get; set; }
    }

    /// <summary>A foreign key (From) and the key it refers to (To).</summary>
    [DataContract]
    public class TableRelationshipInfo
    {
        public TableRelationshipInfo(TableKeyReference from, TableKeyReference to)
        {
            From = from;
            To = to;
        }

        [DataMember(Name = "from")]
        public TableKeyReference From { get; set; }

        [DataMember(Name = "to")]
        public TableKeyReference To { get; set; }
    }

    /// <summary>What the connector can do for a connection, by capability name (e.g. "RowCountCapability"); 0 or absent for not supported.</summary>
    [DataContract]
    public class ConnectorCapabilities
    {
        public ConnectorCapabilities()
        {
            Capabilities = new Dictionary<string, int>();
        }

        [DataMember(Name = "capabilities")]
        public Dictionary<string, int> Capabilities { get; set; }

        public void Set(string name, int value)
        {
            Capabilities[name] = value;
        }
    }

    /// <summary>The fields a user picked for a script, each with the alias the user gave it (or none).</summary>
    public class SelectedFieldsInfo
    {
        public SelectedFieldsInfo()
        {
            SelectedFieldFullNames = new List<SelectedField>();
        }

        public List<SelectedField> SelectedFieldFullNames { get; set; }
    }

    public class SelectedField
    {
        public string FieldName { get; set; }
        public string UserAlias { get; set; }
    }

    /// <summary>One table the user picked for a generated script, with the fields picked from it.</summary>
    public class GenerateScriptSelectionInfo
    {
        public TableInfo TableInfo { get; set; }
        public SelectedFieldsInfo SelectedFieldsInfo { get; set; }
    }

    /// <summary>A table of the query builder, with the alias the user gave each field (or none).</summary>
    public class QueryBuilderInfo
    {
        public QueryBuilderInfo()
        {
            Fields = new List<QueryBuilderFieldInfo>();
        }

        public string TableName { get; set; }
        public List<QueryBuilderFieldInfo> Fields { get; set; }
    }

    public class QueryBuilderFieldInfo
    {
        public string DisplayName { get; set; }
        public string AliasName { get; set; }
    }
}
