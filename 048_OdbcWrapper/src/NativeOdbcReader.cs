using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using GarvovexView.Qvx.QvxLibrary;

namespace OdbcWrapper
{
    /// <summary>How the bulk reader fetches: sizes in bytes; a limit of 0 sets none.</summary>
    public class BulkReaderConfig
    {
        /// <summary>The query's timeout in seconds.</summary>
        public int Timeout { get; set; }
        /// <summary>Binding by columns rather than rows; System.Data.Odbc reads by rows either way.</summary>
        public bool ColumnMode { get; set; }
        /// <summary>The rows fetched in one batch.</summary>
        public int FetchSize { get; set; }
        public int MaxStringLength { get; set; }
        /// <summary>A batch ends early once its values take this many bytes.</summary>
        public int MaxTotalBufferSize { get; set; }
        /// <summary>A binary value is cut at this many bytes.</summary>
        public int MaxFieldBufferSize { get; set; }
        /// <summary>A "bit" column's bytes are read as one unsigned number (MySQL's bit(n)).</summary>
        public bool GetBitAsUInt64 { get; set; }
    }

    public class ColumnInfo
    {
        public ColumnInfo(string name, string typeName)
        {
            Name = name;
            TypeName = typeName;
        }

        public string Name { get; private set; }
        public string TypeName { get; private set; }
    }

    /// <summary>
    /// Runs one query and hands its rows out of batches of Config.FetchSize rows, each value as the
    /// load takes it (DBNull as null, strings and binary values cut to their limits). Times the
    /// query, the fetches and the building of the rows.
    /// </summary>
    public class NativeOdbcReader
    {
        private readonly OdbcConnection connection;
        private readonly Queue<object[]> batch = new Queue<object[]>();
        private OdbcCommand command;
        private OdbcDataReader reader;
        private object[] current;
        private bool endOfData;

        public NativeOdbcReader(OdbcConnection connection, EngineCallContext callContext)
        {
            this.connection = connection;
            Config = new BulkReaderConfig();
        }

        public BulkReaderConfig Config { get; set; }
        public ColumnInfo[] ColumnInfos { get; private set; }
        public TimeSpan QueryTime { get; private set; }
        public TimeSpan TotalFetchTime { get; private set; }
        public TimeSpan TotalBuildTime { get; private set; }

        public void ExecuteQuery(string query)
        {
            var stopwatch = Stopwatch.StartNew();
            command = new OdbcCommand(query, connection) { CommandTimeout = Config.Timeout };
            reader = command.ExecuteReader();
            QueryTime = stopwatch.Elapsed;
            ColumnInfos = Enumerable.Range(0, reader.FieldCount).Select(i => new ColumnInfo(reader.GetName(i), reader.GetDataTypeName(i))).ToArray();
        }

        /// <summary>Moves to the next row, fetching the next batch when this one is used up.</summary>
        public bool Read()
        {
            if (batch.Count == 0 && !endOfData)
            {
                Fetch();
            }
            current = batch.Count > 0 ? batch.Dequeue() : null;
            return current != null;
        }

        public object[] GetDataRow()
        {
            var stopwatch = Stopwatch.StartNew();
            var row = current.Select((value, i) => Convert(value, ColumnInfos[i].TypeName)).ToArray();
            TotalBuildTime += stopwatch.Elapsed;
            return row;
        }

        public void Cancel()
        {
            command?.Cancel();
        }

        public void Release()
        {
            reader?.Dispose();
            command?.Dispose();
        }

        private void Fetch()
        {
            var stopwatch = Stopwatch.StartNew();
            long bytes = 0;
            while (batch.Count == 0 || (batch.Count < Config.FetchSize && (Config.MaxTotalBufferSize <= 0 || bytes < Config.MaxTotalBufferSize)))
            {
                if (!reader.Read())
                {
                    endOfData = true;
                    break;
                }
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                bytes += row.Sum(value => value is string text ? text.Length * 2L : value is byte[] data ? data.LongLength : 8L);
                batch.Enqueue(row);
            }
            TotalFetchTime += stopwatch.Elapsed;
        }

        private object Convert(object value, string typeName)
        {
            if (value is DBNull)
            {
                return null;
            }
            if (value is string text && Config.MaxStringLength > 0 && text.Length > Config.MaxStringLength)
            {
                return text.Substring(0, Config.MaxStringLength);
            }
            if (value is byte[] data)
            {
                if (Config.GetBitAsUInt64 && string.Equals(typeName, "bit", StringComparison.OrdinalIgnoreCase))
                {
                    return data.Aggregate(0UL, (number, b) => (number << 8) | b);
                }
                if (Config.MaxFieldBufferSize > 0 && data.Length > Config.MaxFieldBufferSize)
                {
                    return data.Take(Config.MaxFieldBufferSize).ToArray();
                }
            }
            return value;
        }
    }
}
