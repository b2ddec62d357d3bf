// Stand-in for Devart's provider (not served): a PostgreSQL error, made from Npgsql's exceptions.
using System;
using System.Data.Common;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public class PgSqlException : DbException
    {
        public PgSqlException(string severity, string sqlState, string message, string detail, Exception inner)
            : base(message, inner)
        {
            SqlState = sqlState;
            DetailMessage = detail;
            // e.g. "Error: 42P04: database "QLogs" already exists"
            Error = Capitalize(severity) + ": " + sqlState + ": " + message;
        }

        public string SqlState { get; }

        public string DetailMessage { get; }

        /// <summary>Severity, SQLSTATE and message of the error, as one text.</summary>
        public string Error { get; }

        /// <summary>
        /// A server's error keeps its severity and SQLSTATE; a connection that cannot be made
        /// gets class 08 (08001), as the server has said nothing.
        /// </summary>
        internal static Exception From(Exception ex)
        {
            switch (ex)
            {
                case PgSqlException _:
                    return ex;
                case PostgresException pg:
                    return new PgSqlException(pg.Severity, pg.SqlState, pg.MessageText, pg.Detail, pg);
                case NpgsqlException np:
                    return new PgSqlException("ERROR", "08001", np.Message, null, np);
                default:
                    return ex;
            }
        }

        private static string Capitalize(string severity)
        {
            if (string.IsNullOrEmpty(severity)) return "Error";
            return severity.Substring(0, 1).ToUpperInvariant() + severity.Substring(1).ToLowerInvariant();
        }
    }
}
