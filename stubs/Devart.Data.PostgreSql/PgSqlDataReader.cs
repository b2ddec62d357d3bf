// Stand-in for Devart's provider (not served): reads the rows of a query over Npgsql.
using System;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public class PgSqlDataReader : IDisposable
    {
        private readonly NpgsqlCommand _command;
        private readonly NpgsqlDataReader _reader;

        internal PgSqlDataReader(NpgsqlCommand command, NpgsqlDataReader reader)
        {
            _command = command;
            _reader = reader;
        }

        public bool HasRows => _reader.HasRows;

        public bool Read()
        {
            try
            {
                return _reader.Read();
            }
            catch (Exception ex)
            {
                throw PgSqlException.From(ex);
            }
        }

        public string GetString(int ordinal)
        {
            return _reader.GetString(ordinal);
        }

        public void Close()
        {
            _reader.Close();
            _command.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
