/*
 * Runs administrative PostgreSQL scripts, embedded as assembly resources, against the connection
 * string supplied at construction. Each public operation picks a script through the
 * PG_SCRIPTS-to-resource map, sometimes fills its format placeholders with quote-escaped
 * arguments, and passes the text to one of the ExecuteScript overloads. Those overloads open a
 * fresh connection through CreateSQLCommand, run the script and close the connection in a finally
 * block. Row-returning scripts get a validator that turns the reader into a LogOperationResult,
 * while the others report Success once executed. Connection and execution errors come back as
 * results rather than exceptions, classified by GetErrorCode from code strings found in the error
 * text.
 */
using System;
using System.Collections.Generic;
using Devart.Data.PostgreSql;
using System.IO;
using System.Reflection;

namespace SelneTro.Logging.Database
{
    public class LogDatabase
    {
        /// <summary>
        /// GetErrorCode matches these four strings as substrings of the error text; the last two
        /// carry a "Fatal: " or "Error: " prefix, so they match only when the text includes that
        /// label.
        /// </summary>
        const string ErrorDatabaseExistsString = "42P04";
        const string ErrorSchemaMissingString = "42P01";
        const string ErrorInvalidAuthorizationString = @"Fatal: 28";
        const string ErrorConnectionFailureString = @"Error: 08";

        private readonly string _connectionString;

        private enum PG_SCRIPTS
        {
            PG_DB_EXISTS,
            PG_DB_DROP,
            PG_DB_RENAME,
            PG_DB_CREATE,
            PG_DB_ROLE_EXISTS,
            PG_DB_ROLE_CREATE,
            PG_DB_ROLE_CONFIGURE,
            PG_DB_SET_OWNER,
            PG_DB_SCHEMA_CREATE,
            PG_DB_CONNECTIONS_CLOSE,
            PG_DB_SETTINGS_GET,
            PG_DB_SETTING_SET
        };

        /// <summary>
        /// Maps each script to its manifest resource name; a name with no matching embedded
        /// resource makes LoadResource return an empty string, which is then reported as
        /// ErrorDatabaseScriptMissing.
        /// </summary>
        private Dictionary<PG_SCRIPTS, string> _pgScripts = new Dictionary<PG_SCRIPTS, string>
        {
            {PG_SCRIPTS.PG_DB_EXISTS, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.exists.sql"},
            {PG_SCRIPTS.PG_DB_DROP, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.drop.sql"},
            {PG_SCRIPTS.PG_DB_RENAME, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.rename.sql"},
            {PG_SCRIPTS.PG_DB_CREATE, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.create.sql"},
            {PG_SCRIPTS.PG_DB_ROLE_EXISTS, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.role.exists.sql"},
            {PG_SCRIPTS.PG_DB_ROLE_CREATE, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.role.create.sql"},
            {PG_SCRIPTS.PG_DB_ROLE_CONFIGURE, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.role.configure.sql"},
            {PG_SCRIPTS.PG_DB_SET_OWNER, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.set.owner.sql"},
            {PG_SCRIPTS.PG_DB_SCHEMA_CREATE, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.schema.create.sql"},
            {PG_SCRIPTS.PG_DB_CONNECTIONS_CLOSE, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.connections.close.sql"},
            {PG_SCRIPTS.PG_DB_SETTINGS_GET, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.settings.get.sql"},
            { PG_SCRIPTS.PG_DB_SETTING_SET, @"SelneTro.Logging.Database.pg_scripts.qlogs.db.setting.set.sql"}
        };

        public LogDatabase(string connectionString)
        {
            _connectionString = connectionString;
        }

        public LogOperationResult DatabaseExists()
        {
            Func<PgSqlDataReader, LogOperationResult> validator = r =>
            {
                // Only the first row is read, and it counts as found only when its first column
                // equals "QLogs" exactly (case-sensitive); no rows or any other value gives
                // ErrorDatabaseMissing.
                if (r.HasRows)
                {
                    r.Read();
                    if ("QLogs" == r.GetString(0)) return LogOperationResult.Success;
                }

                return LogOperationResult.ErrorDatabaseMissing;
            };

            return ExecuteScript(PG_SCRIPTS.PG_DB_EXISTS, validator);
        }

        public LogOperationResult CreateDatabase()
        {
            return ExecuteScript(PG_SCRIPTS.PG_DB_CREATE);
        }

        public LogOperationResult CreateSchema()
        {
            return ExecuteScript(PG_SCRIPTS.PG_DB_SCHEMA_CREATE);
        }

        public LogOperationResult DropDatabase()
        {
            return ExecuteScript(PG_SCRIPTS.PG_DB_DROP);
        }

        public LogOperationResult RenameDatabase()
        {
            return ExecuteScript(PG_SCRIPTS.PG_DB_RENAME);
        }

        public LogOperationResult RoleExists(string roleName)
        {
            Func<PgSqlDataReader, LogOperationResult> validator = r =>
            {
                if (r.HasRows)
                {
                    r.Read();
                    // Compared with the unescaped roleName, so a name such as a'b goes into the
                    // script as a''b but is matched back as a'b.
                    if (r.GetString(0) == roleName)
                        return LogOperationResult.Success;
                }

                return LogOperationResult.ErrorRoleMissing;
            };

            // The resource text is used as a string.Format pattern with the escaped name as
            // argument {0}; if the resource is missing, formatting the empty text still yields an
            // empty string, so the missing-script result is kept.
            return ExecuteScript(string.Format(LoadResource(PG_SCRIPTS.PG_DB_ROLE_EXISTS), EscapeSqlLiteral(roleName)), validator);
        }

        public LogOperationResult CreateRole(string role)
        {
            return ExecuteScript(string.Format(LoadResource(PG_SCRIPTS.PG_DB_ROLE_CREATE), EscapeSqlLiteral(role)));
        }

        public LogOperationResult ConfigureRole(string role, string pwd)
        {
            return ExecuteScript(string.Format(LoadResource(PG_SCRIPTS.PG_DB_ROLE_CONFIGURE), EscapeSqlLiteral(role), EscapeSqlLiteral(pwd)));
        }

        public LogOperationResult SetDatabaseOwnership()
        {
            return ExecuteScript(PG_SCRIPTS.PG_DB_SET_OWNER);
        }

        public LogOperationResult CloseConnections()
        {
            return ExecuteScript(PG_SCRIPTS.PG_DB_CONNECTIONS_CLOSE);
        }

        public LogOperationResult GetSettings(Dictionary<string, string> settings)
        {
            Func<PgSqlDataReader, LogOperationResult> validator = r =>
            {
                if (r.HasRows)
                {
                    // Each row is copied into the caller's dictionary as name and value,
                    // overwriting existing keys, so a repeated name keeps the last row's value and
                    // entries not returned stay untouched; only an empty result gives
                    // ErrorSettingMissing.
                    while (r.Read())
                    {                        
                        settings[r.GetString(0)] = r.GetString(1);
                    }
                    return LogOperationResult.Success;
                }

                return LogOperationResult.ErrorSettingMissing;
            };

            return ExecuteScript(PG_SCRIPTS.PG_DB_SETTINGS_GET, validator);
        }

        public LogOperationResult SetSetting(string setting, string value)
        {
            return ExecuteScript(string.Format(LoadResource(PG_SCRIPTS.PG_DB_SETTING_SET), EscapeSqlLiteral(setting), EscapeSqlLiteral(value)));
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles every single quote for use inside a quoted SQL literal, e.g. it's becomes
            // it''s; null stays null, which string.Format then renders as an empty string.
            return value?.Replace("'", "''");
        }

        private LogOperationResult ExecuteScript(PG_SCRIPTS script)
        {
            string sqlCommand = LoadResource(script);
            return ExecuteScript(sqlCommand);
        }

        private LogOperationResult ExecuteScript(string sqlCommand)
        {
            // An empty string is LoadResource's failure signal, so no connection is opened for it.
            if (sqlCommand.Length == 0)
            {
                return LogOperationResult.ErrorDatabaseScriptMissing;
            }

            PgSqlCommand npgSqlCommand = null;
            // CreateSQLCommand opens a new connection for every call; if that fails, its error
            // result is returned before any command runs.
            LogOperationResult result = CreateSQLCommand(sqlCommand, out npgSqlCommand);
            if (result != LogOperationResult.Success)
            {
                return result;
            }

            using (npgSqlCommand)
            {
                try
                {
                    npgSqlCommand.ExecuteNonQuery();
                    return LogOperationResult.Success;
                }
                catch (Exception exc)
                {
                    return GetOperationResult(exc);
                }
                finally
                {
                    // Closing in finally releases the connection both when ExecuteNonQuery
                    // succeeds and when it throws; the using then disposes the command.
                    npgSqlCommand?.Connection.Close();
                }
            }
        }

        private LogOperationResult ExecuteScript(PG_SCRIPTS script, Func<PgSqlDataReader, LogOperationResult> validator)
        {
            string sqlCommand = LoadResource(script);
            return ExecuteScript(sqlCommand, validator);
        }

        private LogOperationResult ExecuteScript(string sqlCommand, Func<PgSqlDataReader, LogOperationResult> validator)
        {
            if (sqlCommand.Length == 0)
            {
                return LogOperationResult.ErrorDatabaseScriptMissing;
            }

            PgSqlCommand npgSqlCommand = null;
            LogOperationResult result = CreateSQLCommand(sqlCommand, out npgSqlCommand);
            if (result != LogOperationResult.Success)
            {
                return result;
            }

            using (npgSqlCommand)
            {
                PgSqlDataReader dataReader = null;
                try
                {
                    dataReader = npgSqlCommand.ExecuteReader();
                    // The validator runs while the reader is open, and any exception it throws is
                    // caught below and mapped like a database error; in finally the reader is
                    // closed before the connection.
                    return validator(dataReader);
                }
                catch (Exception exc)
                {
                    return GetOperationResult(exc);
                }
                finally
                {
                    dataReader?.Close();
                    npgSqlCommand?.Connection.Close();
                }
            }
        }

        private LogOperationResult CreateSQLCommand(string sql, out PgSqlCommand sqlCommand)
        {
            sqlCommand = null;
            try
            {
                var conn = new PgSqlConnection(_connectionString);
                sqlCommand = new PgSqlCommand(sql, conn);
                sqlCommand.UnpreparedExecute = true;
                // Opening here makes connection and authorization failures show up in this
                // method's result instead of at execution time.
                sqlCommand.Connection.Open();
                return LogOperationResult.Success;
            }
            catch (Exception exc)
            {
                return GetOperationResult(exc);
            }
        }

        private static LogResultCode GetErrorCode(string errorMessage)
        {
            // Checks run in this order and the first match wins: database exists, then connection
            // or authorization, then schema missing; any other text gives ErrorUnspecified.
            if (errorMessage.Contains(ErrorDatabaseExistsString))
            {
                return LogResultCode.ErrorDatabaseExists;
            }

            if (errorMessage.Contains(ErrorConnectionFailureString) || errorMessage.Contains(ErrorInvalidAuthorizationString))
            {
                return LogResultCode.ErrorConnection;
            }

            if (errorMessage.Contains(ErrorSchemaMissingString))
            {
                return LogResultCode.ErrorSchemaMissing;
            }

            return LogResultCode.ErrorUnspecified;
        }

        /// <summary>
        /// For a PgSqlException the text of its Error is classified, otherwise the plain message;
        /// either way the exception message is stored alongside the code in the result.
        /// </summary>
        private static LogOperationResult GetOperationResult(Exception ex)
        {
            // Catching the most common PostgreSql connection errors
            return new LogOperationResult(GetErrorCode((ex as PgSqlException)?.Error.ToString() ?? ex.Message), ex.Message);
        }

        private string LoadResource(PG_SCRIPTS script)
        {
            try
            {
                // GetManifestResourceStream returns null for an unknown name, which makes the
                // StreamReader constructor throw; that, an unmapped enum value or a read error all
                // end in the catch below.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_pgScripts[script]))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

    }
}
