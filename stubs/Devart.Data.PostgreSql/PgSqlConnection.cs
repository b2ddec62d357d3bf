// Stand-in for Devart's provider (not served): a PostgreSQL connection over Npgsql.
using System;
using System.Data;
using Devart.Common;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public class PgSqlConnection : IDisposable
    {
        private ConnectionState _state = ConnectionState.Closed;

        public PgSqlConnection(string connectionString)
        {
            Inner = new NpgsqlConnection(ToNpgsql(connectionString));
        }

        internal NpgsqlConnection Inner { get; private set; }

        /// <summary>When set, a lost connection raises ConnectionLost and may be reopened to run the operation again.</summary>
        public bool LocalFailover { get; set; }

        /// <summary>Texts are always sent as UTF-8.</summary>
        public bool Unicode { get; set; }

        public ConnectionState State => _state;

        public event StateChangeEventHandler StateChange;

        public event ConnectionLostEventHandler ConnectionLost;

        public void Open()
        {
            if (_state == ConnectionState.Open) return;
            try
            {
                Inner.Open();
            }
            catch (Exception ex)
            {
                throw PgSqlException.From(ex);
            }
            SetState(ConnectionState.Open);
        }

        public void Close()
        {
            if (_state == ConnectionState.Closed) return;
            Inner.Close();
            SetState(ConnectionState.Closed);
        }

        public void Dispose()
        {
            Close();
            Inner.Dispose();
        }

        /// <summary>
        /// Runs an operation; when the connection breaks under it and LocalFailover is set, asks
        /// ConnectionLost (attempt 1, 2, ...) whether to reopen and run it again.
        /// </summary>
        internal T Execute<T>(Func<T> operation)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return operation();
                }
                catch (Exception ex) when (LocalFailover && IsBroken(ex))
                {
                    var args = new ConnectionLostEventArgs(attempt);
                    ConnectionLost?.Invoke(this, args);
                    if (args.RetryMode != RetryMode.Reexecute)
                        throw PgSqlException.From(ex);
                    Reopen();
                }
                catch (Exception ex)
                {
                    throw PgSqlException.From(ex);
                }
            }
        }

        private bool IsBroken(Exception ex)
        {
            return !(ex is PostgresException) && (ex is NpgsqlException || ex is System.IO.IOException)
                   && Inner.FullState.HasFlag(ConnectionState.Broken);
        }

        private void Reopen()
        {
            var connectionString = Inner.ConnectionString;
            Inner.Dispose();
            Inner = new NpgsqlConnection(connectionString);
            Inner.Open();
        }

        private void SetState(ConnectionState state)
        {
            var old = _state;
            _state = state;
            StateChange?.Invoke(this, new StateChangeEventArgs(old, state));
        }

        /// <summary>
        /// Takes the keys Npgsql knows (Host, Port, Database, User Id, Password, ...) and drops
        /// the provider's own (Unicode, ...).
        /// </summary>
        private static string ToNpgsql(string connectionString)
        {
            var source = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            var target = new NpgsqlConnectionStringBuilder();
            foreach (string key in source.Keys)
            {
                try
                {
                    target[key] = source[key];
                }
                catch (ArgumentException)
                {
                }
            }
            // Each Open makes a new server connection unless pooling is asked for, so a backend
            // that was terminated (the log database's close-connections script) is never reused.
            if (!source.ContainsKey("Pooling"))
                target.Pooling = false;
            return target.ConnectionString;
        }
    }
}
