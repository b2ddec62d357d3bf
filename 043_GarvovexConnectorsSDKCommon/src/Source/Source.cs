using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Source
{
    public interface ISourceConnection : IDisposable
    {
        object NativeConnection { get; }
        IConnectionProperties ConnectionProperties { get; }
        bool IsConnected { get; }
        bool TestConnect(EngineCallContext engineCallContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null);
        void Connect(EngineCallContext engineCallContext);
        void Close();
    }

    /// <summary>Reads the rows of one query into a collection that the server drains into QVX.</summary>
    public interface IConnectorSourceDataReader
    {
        ISourceConnection SourceConnection { get; }
        /// <summary>Adds rows, then completes the collection (also on error or cancel).</summary>
        void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext, GetDataOptions getDataOptions);
        void CancelAsync();
        PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext);
        Exception ReadException { get; }
    }

    /// <summary>A reader that learns its fields only from the data and announces them through this event.</summary>
    public interface IEmbeddedMetadata
    {
        event EventHandler<MetadataReadCompleteEventArgs> OnMetadataReadComplete;
    }

    public class MetadataReadCompleteEventArgs : EventArgs
    {
        public MetadataReadCompleteEventArgs(TableInfo tableInfo)
        {
            TableInfo = tableInfo;
        }

        public MetadataReadCompleteEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>The table read, or on a failure the table as the query names it with the exception; the readers pass their call's context, which nothing reads back.</summary>
        public MetadataReadCompleteEventArgs(TableInfo tableInfo, EngineCallContext engineCallContext, Exception exception = null)
        {
            TableInfo = tableInfo;
            Exception = exception;
        }

        public TableInfo TableInfo { get; private set; }
        public Exception Exception { get; private set; }
    }

    public class SourceDataReadException : Exception
    {
        public SourceDataReadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>A parsed query: its text as the source runs it, and the table and fields it reads.</summary>
    public class SourceQueryDescriptor
    {
        public SourceQueryDescriptor()
        {
        }

        public SourceQueryDescriptor(string sourceQuery, string tableName = null, bool starSyntaxSpecified = false)
        {
            SourceQueryText = sourceQuery;
            TableName = tableName;
            SelectAllFields = starSyntaxSpecified;
        }

        public string SourceQueryText { get; set; }
        public string TableName { get; set; }
        public FieldInfo[] Fields { get; set; }
        public string[] TableQualifiers { get; set; }
        public string WhereClause { get; set; }
        public bool IsDistinct { get; set; }
        /// <summary>Set when the reader reports the fields itself, through IEmbeddedMetadata.</summary>
        public bool MetadataLoadedWithData { get; set; }
        /// <summary>The select properties of the query (its WITH PROPERTIES clause), by name.</summary>
        public List<Property> TableProperties { get; set; }
        /// <summary>Set when the query selects all fields ("*").</summary>
        public bool SelectAllFields { get; set; }
        public bool HasStarSyntaxSpecified => SelectAllFields;
        /// <summary>The one table the query reads, with its select properties.</summary>
        public TableInfo SingleTableInfo => new TableInfo(TableName, null, Fields, TableQualifiers) { PropertiesList = TableProperties ?? new List<Property>() };
        /// <summary>Set when the query loads a whole file as binary data (FilePath, FileName) rather than fields of a table.</summary>
        public bool IsBinaryFile { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }

        public static SourceQueryDescriptor CreateSingleTableDescriptor(string query, string tableName, FieldInfo[] fields = null, string[] tableQualifiers = null, string whereClause = null, bool isDistinct = false)
        {
            return new SourceQueryDescriptor
            {
                SourceQueryText = query,
                TableName = tableName,
                Fields = fields ?? new FieldInfo[0],
                TableQualifiers = tableQualifiers,
                WhereClause = whereClause,
                IsDistinct = isDistinct,
            };
        }

        /// <summary>A query with select properties: selectAllFields for "SELECT *", metadataLoadedWithData when the reader reports the fields.</summary>
        public static SourceQueryDescriptor CreateSingleTableDescriptor(string query, string tableName, FieldInfo[] fields, IEnumerable<string> tableQualifiers, IEnumerable<Property> tableProperties, bool selectAllFields = false, bool metadataLoadedWithData = false)
        {
            var descriptor = CreateSingleTableDescriptor(query, tableName, fields, tableQualifiers?.ToArray());
            descriptor.TableProperties = new List<Property>(tableProperties ?? new Property[0]);
            descriptor.SelectAllFields = selectAllFields;
            descriptor.MetadataLoadedWithData = metadataLoadedWithData;
            return descriptor;
        }

        /// <summary>A file load statement: the file at filePath, loaded whole, its name the table name.</summary>
        public static SourceQueryDescriptor CreateBinaryFileTableDescriptor(string query, string filePath, string fileName)
        {
            var descriptor = CreateSingleTableDescriptor(query, fileName);
            descriptor.IsBinaryFile = true;
            descriptor.FilePath = filePath;
            descriptor.FileName = fileName;
            return descriptor;
        }
    }
}
