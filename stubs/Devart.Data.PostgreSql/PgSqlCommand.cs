// Stand-in for Devart's provider (not served): a SQL command over Npgsql.
using System;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public class PgSqlCommand : IDisposable
    {
        private readonly string _commandText;

        public PgSqlCommand(string commandText, PgSqlConnection connection)
        {
            _commandText = commandText;
            Connection = connection;
        }

        public PgSqlConnection Connection { get; }

        /// <summary>The text is sent as it stands (simple query protocol), never prepared.</summary>
        public bool UnpreparedExecute { get; set; }

        public int ExecuteNonQuery()
        {
            return Connection.Execute(() =>
            {
                using (var command = new NpgsqlCommand(_commandText, Connection.Inner))
                    return command.ExecuteNonQuery();
            });
        }

        public PgSqlDataReader ExecuteReader()
        {
            return Connection.Execute(() =>
            {
                var command = new NpgsqlCommand(_commandText, Connection.Inner);
                return new PgSqlDataReader(command, command.ExecuteReader());
            });
        }

        public void Dispose()
        {
        }
    }
}
