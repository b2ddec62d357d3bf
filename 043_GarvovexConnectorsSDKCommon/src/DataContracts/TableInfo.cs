using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.SDK.Common.DataContracts
{
    [DataContract]
    public class FieldInfo
    {
        public FieldInfo()
        {
        }

        public FieldInfo(string name) : this(name, null, null, null)
        {
        }

        public FieldInfo(string name, string tableName) : this(name, tableName, null, null)
        {
        }

        public FieldInfo(string name, string tableName, string type) : this(name, tableName, type, null)
        {
        }

        public FieldInfo(string name, string tableName, string type, string nativeName)
        {
            Name = name;
            TableName = tableName;
            Type = type;
            NativeName = nativeName;
        }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "tableName", EmitDefaultValue = false)]
        public string TableName { get; set; }

        /// <summary>The source type name, such as "int" or "string"; null when the source gives none.</summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        [DataMember(Name = "nativeName", EmitDefaultValue = false)]
        public string NativeName { get; set; }

        [DataMember(Name = "isPrimaryKey", EmitDefaultValue = false)]
        public bool IsPrimaryKey { get; set; }

        /// <summary>The source's own type name, as Type holds it.</summary>
        public string NativeType => Type;
    }

    [DataContract]
    public class TableInfo
    {
        public TableInfo()
        {
            PropertiesList = new List<Property>();
            CustomProperties = new Dictionary<string, object>();
        }

        public TableInfo(string tableName) : this(tableName, null, new FieldInfo[0], null)
        {
        }

        public TableInfo(string tableName, string nativeName, FieldInfo[] fields) : this(tableName, nativeName, fields, null)
        {
        }

        public TableInfo(string tableName, string[] tableQualifiers) : this(tableName, null, new FieldInfo[0], tableQualifiers)
        {
        }

        public TableInfo(string tableName, IEnumerable<string> tableQualifiers) : this(tableName, tableQualifiers?.ToArray())
        {
        }

        public TableInfo(string tableName, IEnumerable<string> tableQualifiers, IEnumerable<FieldInfo> fields, string nativeName, IEnumerable<Property> properties)
            : this(tableName, nativeName, fields?.ToArray(), tableQualifiers?.ToArray())
        {
            PropertiesList = new List<Property>(properties ?? new Property[0]);
        }

        public TableInfo(string tableName, string nativeName, FieldInfo[] fields, string[] tableQualifiers)
        {
            TableName = tableName;
            NativeName = nativeName;
            Fields = fields ?? new FieldInfo[0];
            TableQualifiers = tableQualifiers;
            PropertiesList = new List<Property>();
            CustomProperties = new Dictionary<string, object>();
        }

        [DataMember(Name = "qName")]
        public string TableName { get; set; }

        [DataMember(Name = "nativeName", EmitDefaultValue = false)]
        public string NativeName { get; set; }

        [DataMember(Name = "fields", EmitDefaultValue = false)]
        public FieldInfo[] Fields { get; set; }

        /// <summary>Database and owner the table sits in, outermost first.</summary>
        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public string[] TableQualifiers { get; set; }

        /// <summary>The table's select properties (the parameters a load of it takes).</summary>
        [DataMember(Name = "properties", EmitDefaultValue = false)]
        public List<Property> PropertiesList { get; set; }

        /// <summary>The name shown to the user.</summary>
        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>Where the table comes in a list of tables, lowest first.</summary>
        [DataMember(Name = "sortOrder", EmitDefaultValue = false)]
        public int SortOrder { get; set; }

        /// <summary>Connector-specific flags and values that travel with the table.</summary>
        [DataMember(Name = "customProperties", EmitDefaultValue = false)]
        public Dictionary<string, object> CustomProperties { get; set; }

        /// <summary>A filter in the source's own syntax that a count or load of the table applies.</summary>
        [DataMember(Name = "rawFilter", EmitDefaultValue = false)]
        public string RawFilter { get; set; }

        public bool HasRawFilter => !string.IsNullOrEmpty(RawFilter);

        public void SetFields(IEnumerable<FieldInfo> fields)
        {
            Fields = fields.ToArray();
        }

        /// <summary>The custom property's value; null when the table has none of that name.</summary>
        public object GetCustomProperty(string name)
        {
            object value;
            return CustomProperties != null && CustomProperties.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>An empty CustomProperties is left out of the JSON, so tables without any read as before.</summary>
        public bool ShouldSerializeCustomProperties()
        {
            return CustomProperties != null && CustomProperties.Count > 0;
        }
    }

    /// <summary>A table in a tree of tables; Nodes are its children.</summary>
    [DataContract]
    public class HierarchicalTableInfo : TableInfo
    {
        public HierarchicalTableInfo()
        {
        }

        public HierarchicalTableInfo(string tableName, string[] tableQualifiers, IEnumerable<FieldInfo> fields, List<HierarchicalTableInfo> nodes)
            : base(tableName, null, fields?.ToArray(), tableQualifiers)
        {
            Nodes = nodes ?? new List<HierarchicalTableInfo>();
        }

        [DataMember(Name = "nodes")]
        public List<HierarchicalTableInfo> Nodes { get; set; }
    }

    /// <summary>One preview row: the first row of a preview holds the field names.</summary>
    [DataContract]
    public class PreviewDataRow
    {
        public PreviewDataRow(IEnumerable<string> values)
        {
            Values = values.ToArray();
        }

        [DataMember(Name = "qValues")]
        public string[] Values { get; set; }
    }

    [DataContract]
    public class PreviewDataResult
    {
        public PreviewDataResult(IEnumerable<PreviewDataRow> rows)
        {
            Rows = rows.ToArray();
        }

        /// <summary>totalRowCount: the rows the source holds, negative when it does not count them.</summary>
        public PreviewDataResult(IEnumerable<PreviewDataRow> rows, long totalRowCount) : this(rows)
        {
            TotalRowCount = totalRowCount;
        }

        [DataMember(Name = "qPreview")]
        public PreviewDataRow[] Rows { get; set; }

        [DataMember(Name = "qTotalRowCount", EmitDefaultValue = false)]
        public long TotalRowCount { get; set; }
    }
}
