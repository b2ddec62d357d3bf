using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Metadata;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.Source
{
    public interface ISourceConnection
    {
        object NativeConnection { get; }
        IConnectionProperties ConnectionProperties { get; }
        bool IsConnected { get; }
        bool TestConnect(out string message, out string detailMessage);
        void Connect();
        void Close();
    }

    /// <summary>Reads the rows of one query into a collection that the server drains into QVX.</summary>
    public interface IConnectorSourceDataReader
    {
        ISourceConnection SourceConnection { get; }
        /// <summary>Adds rows, then completes the collection (also on error or cancel).</summary>
        void Read(BlockingCollection<object[]> sourceDataRows);
        void CancelAsync();
        IEnumerable<PreviewDataRow> PreviewData(int rowCount);
        Exception ReadException { get; }
    }

    /// <summary>A parsed query (see the new SDK's).</summary>
    public class SourceQueryDescriptor : Sdk.Source.SourceQueryDescriptor
    {
        public static SourceQueryDescriptor CreateSimpleDescriptor(string query)
        {
            return CreateSingleTableDescriptor(query, null, null);
        }

        public static SourceQueryDescriptor CreateSingleTableDescriptor(string query, string tableName, FieldInfo[] fields)
        {
            return Adapt.As<SourceQueryDescriptor>(Sdk.Source.SourceQueryDescriptor.CreateSingleTableDescriptor(query, tableName, fields));
        }
    }
}
