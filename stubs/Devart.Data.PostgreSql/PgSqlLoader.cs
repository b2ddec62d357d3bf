// Stand-in for Devart's provider (not served): loads rows into a table over Npgsql, in
// parameterized multi-row INSERT statements (the Insert mode, the only one its callers use).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public enum PgSqlLoaderMode
    {
        Insert
    }

    public delegate void PgSqlLoaderErrorEventHandler(object sender, PgSqlLoaderErrorEventArgs e);

    public class PgSqlLoaderErrorEventArgs : EventArgs
    {
        public PgSqlLoaderErrorEventArgs(PgSqlException exception)
        {
            Exception = exception;
        }

        public PgSqlException Exception { get; }
    }

    public class PgSqlLoader
    {
        private const int RowsPerStatement = 500;

        private readonly string _tableName;
        private readonly PgSqlConnection _connection;
        private readonly List<string> _columns = new List<string>();
        private List<object[]> _rows;
        private object[] _current;

        public PgSqlLoader(string tableName, PgSqlConnection connection)
        {
            _tableName = tableName;
            _connection = connection;
        }

        public PgSqlLoaderMode Mode { get; set; }

        /// <summary>Raised when rows cannot be loaded; without a handler the error is thrown.</summary>
        public event PgSqlLoaderErrorEventHandler Error;

        /// <summary>Reads the column list of the target table, in table order.</summary>
        public void CreateColumns()
        {
            _columns.Clear();
            _connection.Execute(() =>
            {
                const string sql = "SELECT attname FROM pg_attribute WHERE attrelid = @table::regclass AND attnum > 0 AND NOT attisdropped ORDER BY attnum";
                using (var command = new NpgsqlCommand(sql, _connection.Inner))
                {
                    command.Parameters.AddWithValue("table", _tableName);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            _columns.Add(reader.GetString(0));
                    }
                }
                return _columns.Count;
            });
        }

        public void Open()
        {
            _rows = new List<object[]>();
            _current = NewRow();
        }

        public void SetValue(string column, object value)
        {
            int index = _columns.IndexOf(column);
            if (index < 0)
                throw new ArgumentException("Unknown column " + column + " of " + _tableName, nameof(column));
            if (_current == null)
                throw new InvalidOperationException("The loader is not open.");
            _current[index] = value ?? DBNull.Value;
        }

        public void NextRow()
        {
            if (_current == null)
                throw new InvalidOperationException("The loader is not open.");
            _rows.Add(_current);
            _current = NewRow();
        }

        /// <summary>Writes the rows ended with NextRow, then closes the loader.</summary>
        public void Close()
        {
            var rows = _rows;
            _rows = null;
            _current = null;
            if (rows == null || rows.Count == 0) return;

            try
            {
                // Only the columns that any row set are written, so the others keep their defaults.
                var used = Enumerable.Range(0, _columns.Count).Where(i => rows.Any(r => r[i] != null)).ToArray();
                for (int start = 0; start < rows.Count; start += RowsPerStatement)
                {
                    var batch = rows.Skip(start).Take(RowsPerStatement).ToList();
                    _connection.Execute(() => Insert(used, batch));
                }
            }
            catch (Exception ex)
            {
                var error = PgSqlException.From(ex) as PgSqlException
                            ?? new PgSqlException("ERROR", "XX000", ex.Message, null, ex);
                if (Error == null) throw error;
                Error(this, new PgSqlLoaderErrorEventArgs(error));
            }
        }

        private int Insert(int[] used, List<object[]> batch)
        {
            var sql = new StringBuilder("INSERT INTO ").Append(_tableName).Append(" (")
                .Append(string.Join(", ", used.Select(i => "\"" + _columns[i].Replace("\"", "\"\"") + "\"")))
                .Append(") VALUES ");
            using (var command = new NpgsqlCommand { Connection = _connection.Inner })
            {
                for (int r = 0; r < batch.Count; r++)
                {
                    sql.Append(r == 0 ? "(" : ", (");
                    for (int c = 0; c < used.Length; c++)
                    {
                        var name = "p" + r + "_" + c;
                        sql.Append(c == 0 ? "@" : ", @").Append(name);
                        command.Parameters.AddWithValue(name, batch[r][used[c]] ?? DBNull.Value);
                    }
                    sql.Append(')');
                }
                command.CommandText = sql.ToString();
                return command.ExecuteNonQuery();
            }
        }

        private object[] NewRow()
        {
            return new object[_columns.Count];
        }
    }
}
