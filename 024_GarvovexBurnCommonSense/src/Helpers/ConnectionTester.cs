/*
 * Tests whether a PostgreSQL database can be reached with a given host, port and set of
 * credentials. It maps the outcome to a result kind plus a localized message. The port is
 * validated first; only then does BuildConnectionString build the connection string, and a single
 * connection is opened. Postgres error codes for a missing database, a failed password and a
 * missing permission each get their own message, and any other failure becomes a generic error.
 * Failures while opening come back as results rather than as exceptions.
 */
using System;
using System.Security;
using Npgsql;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class ConnectionTester : IDbConnectionTester
    {
        #region Fields
        private readonly IResourceHandler _resourceHandler;
        private readonly IValidationManager _validationManager;
        #endregion

        public ConnectionTester(IResourceHandler resourceHandler, IValidationManager validationManager)
        {
            _resourceHandler = resourceHandler;
            _validationManager = validationManager;
        }

        /// <summary>
        /// databaseName defaults to QSR, which also fills the missing-database message.
        /// </summary>
        public DbConnectionTestResult TestReachability(string host, string port, string username, SecureString password, string databaseName = "QSR")
        {
            // A non-empty message from the validation manager means an invalid port, and the
            // method returns before any connection string is built.
            string errorPortValidationMessage = _validationManager.ValidatePort(port);
            if (!string.IsNullOrEmpty(errorPortValidationMessage))
            {
                return new DbConnectionTestResult
                        {
                            ConnectionTestErrorMessage = errorPortValidationMessage,
                            ConnectionTestResult = ConnectionTestResultEnum.InvalidConnectionString
                        };
            }

            // The connection string is built outside the try, so an exception from
            // BuildConnectionString reaches the caller instead of becoming a result.
            using (NpgsqlConnection connection = new NpgsqlConnection(BuildConnectionString(host, port, username, password, databaseName)))
            {
                // open a connection to the PostgreSQL server
                try
                {
                    connection.Open();

                    return new DbConnectionTestResult
                            {
                                ConnectionTestErrorMessage = string.Empty,
                                ConnectionTestResult = ConnectionTestResultEnum.OK
                            };
                }
                catch (PostgresException ex)
                {
                    // SqlState holds the five-character Postgres error code. The cases below are
                    // standard codes, each mapped to its own result.
                    switch (ex.SqlState)
                    {
                        //SQL Error 3D000: (3D000) database "QSR" does not exist
                        case "3D000":
                            {
                                return new DbConnectionTestResult
                                {
                                    ConnectionTestErrorMessage = string.Format(_resourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_DOES_NOT_EXIST"), databaseName),
                                    ConnectionTestResult = ConnectionTestResultEnum.DatabaseDoesNotExist
                                };
                            }
                        //SQL Error 28P01: password authentication failed for user "qsr"
                        case "28P01":
                            {
                                return new DbConnectionTestResult
                                {
                                    ConnectionTestErrorMessage = _resourceHandler.GetStringResource("SHARED_PERSISTENCE_DB_COULD_NOT_BE_REACHED_INVALID_CREDENTIALS"),
                                    ConnectionTestResult = ConnectionTestResultEnum.InvalidCredentials
                                };
                            }
                        // 42501 is insufficient privilege: the login worked, but the user lacks
                        // rights. It is reported as invalid credentials, with the user and
                        // database names in the message.
                        case "42501":
                            {
                                return new DbConnectionTestResult
                                {
                                    ConnectionTestErrorMessage = string.Format(_resourceHandler.GetStringResource("SHARED_PERSISTENCE_DB_INVALID_PERMISSIONS"), username, databaseName),
                                    ConnectionTestResult = ConnectionTestResultEnum.InvalidCredentials
                                };
                            }
                        // Any other server error code gets the generic unreachable message with no
                        // details.
                        default:
                            {
                                return new DbConnectionTestResult
                                {
                                    ConnectionTestErrorMessage = _resourceHandler.GetStringResource("SHARED_PERSISTENCE_DB_COULD_NOT_BE_REACHED"),
                                    ConnectionTestResult = ConnectionTestResultEnum.Error
                                };
                            }
                    }
                }
                catch (System.IO.FileNotFoundException fnfEx)
                {
                    // Unlike the Postgres cases, this handler and the next one append the
                    // exception message to the localized text.
                    return new DbConnectionTestResult
                    {
                        ConnectionTestErrorMessage = _resourceHandler.GetStringResource("SHARED_PERSISTENCE_DB_COULD_NOT_BE_REACHED") + " FileNotFoundException: " + fnfEx.Message + ".",
                        ConnectionTestResult = ConnectionTestResultEnum.Error
                    };
                }
                catch (Exception e)
                {
                    return new DbConnectionTestResult
                    {
                        ConnectionTestErrorMessage = _resourceHandler.GetStringResource("SHARED_PERSISTENCE_DB_COULD_NOT_BE_REACHED") + " Details: " + e.Message + ".",
                        ConnectionTestResult = ConnectionTestResultEnum.Error
                    };
                }
                finally
                {
                    // Runs before each return above; the using block then disposes the connection.
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws for a non-numeric or out-of-range port and turns a null port into
        /// 0. The returned string holds the password in plain text.
        /// </summary>
        public string BuildConnectionString(string host, string port, string username, SecureString password, string databaseName)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder
                                                        {
                                                            Host = host,
                                                            Port = Convert.ToInt32(port),
                                                            Username = username,
                                                            Password = SecureStringHelper.ConvertSecureStringToString(password),
                                                            Database = databaseName
                                                        };

            return builder.ToString();
        }
    }
}
