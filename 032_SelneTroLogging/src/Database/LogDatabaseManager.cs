/*
 * Creates, checks and repairs the QLogs PostgreSQL log database and reads or writes its settings,
 * turning every outcome into a LogOperationResult. The constructor fixes three connection strings
 * keyed by DATABASE_INSTANCES, where an empty string means that connection is unavailable, and
 * GetDatabaseInstance lazily builds and caches one LogDatabase per key. Each public method first
 * rejects an unsupported provider, then runs private steps that stop at the first result not equal
 * to Success, and turns any exception into ErrorUnspecified. Private steps log failures through
 * LogError.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using log4net;
using SelneTro.Logging.Configuration;
using SelneTro.Logging.log4net.Util;

namespace SelneTro.Logging.Database
{
  public class LogDatabaseManager : ILogDatabaseManager
  {
    /// <summary>
    /// Keys for three connections: the server connection as given, the same credentials aimed at
    /// the QLogs database, and the writer connection read from configuration.
    /// </summary>
    private enum DATABASE_INSTANCES
    {
      SUPER_SUPER = 0,
      QLOGS_SUPER,
      QLOGS_WRITER
    }

    /// <summary>
    /// When this is Unsupported, both dictionaries stay null; they are never reached because every
    /// public method returns ErrorDatabaseNotSupported first.
    /// </summary>
    private readonly DatabaseType _dbType;

    /// <summary>
    /// Filled lazily by GetDatabaseInstance, so each key gets one LogDatabase that is reused for
    /// later calls.
    /// </summary>
    private Dictionary<DATABASE_INSTANCES, LogDatabase> _databaseInstances;
    /// <summary>
    /// Always holds all three keys once a supported provider is set; string.Empty marks a
    /// connection that is not configured, and the selection code in CheckDatabaseExist,
    /// GetQLogsSettings and SetQLogsSetting tests for exactly that value.
    /// </summary>
    private Dictionary<DATABASE_INSTANCES, string> _connectionStrings;

    public LogDatabaseManager(string dbProvider, string connectionString)
    {
      // The provider match is a case-insensitive substring test: "Devart.Data.PostgreSql" becomes
      // "devart.data.postgresql", which contains "postgresql". A null provider throws here.
      var providerName = dbProvider.ToLowerInvariant();

      if (!providerName.Contains("postgresql"))
      {
        _dbType = DatabaseType.Unsupported;
        ErrorLogging.LogError(String.Format(CultureInfo.InvariantCulture, "Database provider not supported {0}", providerName));
        return;
      }

      _dbType = DatabaseType.PostgreSql;
      _databaseInstances = new Dictionary<DATABASE_INSTANCES, LogDatabase>();
      _connectionStrings = new Dictionary<DATABASE_INSTANCES, string>();

      var connectionStringBuilder = new DbConnectionStringBuilder
      {
        ConnectionString = connectionString
      };

      // The server-level connection keeps the caller's string as the builder renders it, including
      // whatever database it names.
      _connectionStrings[DATABASE_INSTANCES.SUPER_SUPER] = connectionStringBuilder.ConnectionString;
      // Only the Database key is replaced, so QLOGS_SUPER uses the same host and credentials
      // against the QLogs database: "Host=h;Database=postgres;..." yields the same keys with
      // Database=QLogs.
      connectionStringBuilder["Database"] = "QLogs";
      _connectionStrings[DATABASE_INSTANCES.QLOGS_SUPER] = connectionStringBuilder.ConnectionString;
      // No writer connection in this mode, so CheckDatabaseExist picks SUPER_SUPER and settings
      // access falls back to QLOGS_SUPER.
      _connectionStrings[DATABASE_INSTANCES.QLOGS_WRITER] = String.Empty;
    }

    /// <summary>
    /// Both superuser connections stay empty, so database checks and settings access fall through
    /// to the writer connection taken from configuration.
    /// </summary>
    public LogDatabaseManager(string dbProvider = "Devart.Data.PostgreSql")
    {
      var providerName = dbProvider.ToLowerInvariant();

      if (!providerName.Contains("postgresql"))
      {
        _dbType = DatabaseType.Unsupported;
        ErrorLogging.LogError(String.Format(CultureInfo.InvariantCulture, "Database provider not supported {0}", providerName));
        return;
      }

      _dbType = DatabaseType.PostgreSql;
      _databaseInstances = new Dictionary<DATABASE_INSTANCES, LogDatabase>();
      _connectionStrings = new Dictionary<DATABASE_INSTANCES, string>
      {
        [DATABASE_INSTANCES.SUPER_SUPER] = string.Empty,
        [DATABASE_INSTANCES.QLOGS_SUPER] = string.Empty
      };

      IConnectionProvider connectionProvider = new ConfigurationSettingsProvider(string.Empty);

      // Looks up the connection named qlogs_writer; an empty result leaves settings access on the
      // empty QLOGS_SUPER string.
      _connectionStrings[DATABASE_INSTANCES.QLOGS_WRITER] = connectionProvider.GetConnectionString("qlogs_writer", String.Empty);
    }

    #region Public functions

    /// <summary>
    /// Brings QLogs to a usable state in order: optional drop, existence check, schema check,
    /// creation, role setup, ownership. An existing database with a valid schema returns Success at
    /// once, so roles and ownership are then left as they are.
    /// </summary>
    public LogOperationResult Setup(string readerPassword, string writerPassword, bool force = false)
    {
      if (DatabaseType.Unsupported == _dbType)
      {
        return LogOperationResult.ErrorDatabaseNotSupported;
      }

      LogOperationResult result = null;

      try
      {
        // With force, the database is dropped first, so the existence check below reports it
        // missing and a fresh one is created.
        if (force)
        {
          result = DropDatabase();

          if (LogOperationResult.Success != result)
          {
            return result;
          }
        }

        result = CheckDatabaseExist();

        // A missing database is an expected outcome here and leads to creation; any other failure,
        // such as ErrorConnection, ends Setup.
        if (LogOperationResult.Success != result && LogOperationResult.ErrorDatabaseMissing != result)
        {
          return result;
        }

        bool databaseExists = (LogOperationResult.Success == result);

        if (databaseExists)
        {
          result = CheckSchemaValid();

          if (LogOperationResult.Success != result)
          {
            // A missing schema or an unsupported version causes the database to be renamed rather
            // than dropped; other schema failures, such as ErrorSettingMissing when no version row
            // exists, are returned as they are.
            if (LogOperationResult.ErrorSchemaMissing == result || LogOperationResult.ErrorVersionInvalid == result)
            {
              result = RenameDatabase();

              if (LogOperationResult.Success != result)
              {
                return result;
              }

              // After the rename no QLogs database remains under that name, so the creation step
              // below runs.
              databaseExists = false;
            }
            else
            {
              return result;
            }
          }
          else
          {
            return result;
          }
        }

        if (!databaseExists)
        {
          result = CreateDatabase();

          if (LogOperationResult.Success != result)
          {
            return result;
          }
        }

        // Runs only when a database was just created on this call, since every other path has
        // already returned.
        result = ConfigureRoles(readerPassword, writerPassword);

        if (LogOperationResult.Success != result)
        {
          return result;
        }

        result = GrantOwnership();

        if (LogOperationResult.Success != result)
        {
          return result;
        }

        return LogOperationResult.Success;
      }
      catch (Exception ex)
      {
        // Any exception becomes ErrorUnspecified carrying the exception text, so callers get a
        // result instead of a throw.
        result = new LogOperationResult(LogResultCode.ErrorUnspecified, ex.Message);

        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception during setup. Error: {0}", result.Message);
        return LogError(result, errorMessage);
      }
    }

    /// <summary>
    /// Makes sure the schema exists at a supported version, creating it through the writer
    /// connection when it is missing or its version is rejected.
    /// </summary>
    public LogOperationResult Initialize()
    {
      if (DatabaseType.Unsupported == _dbType)
      {
        return LogOperationResult.ErrorDatabaseNotSupported;
      }

      LogOperationResult result = null;

      try
      {
        result = CheckSchemaValid();

        if (LogOperationResult.Success == result)
        {
          return result;
        }

        if (LogOperationResult.Success != result)
        {
          // Only these two codes lead to CreateSchema; errors such as ErrorConnection or
          // ErrorSettingMissing are returned unchanged.
          if (LogOperationResult.ErrorSchemaMissing == result || LogOperationResult.ErrorVersionInvalid == result)
          {
            return CreateSchema();
          }
        }

        return result;
      }
      catch (Exception ex)
      {
        result = new LogOperationResult(LogResultCode.ErrorUnspecified, ex.Message);

        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception during initialize. Error: {0}", result.Message);
        return LogError(result, errorMessage);
      }
    }

    /// <summary>
    /// Read-only check: existence first, then schema and version; nothing is created or renamed.
    /// </summary>
    public LogOperationResult Validate()
    {
      if (DatabaseType.Unsupported == _dbType)
      {
        return LogOperationResult.ErrorDatabaseNotSupported;
      }

      LogOperationResult result = null;

      try
      {
        result = CheckDatabaseExist();

        if (LogOperationResult.Success != result)
        {
          return result;
        }

        return CheckSchemaValid();
      }
      catch (Exception ex)
      {
        result = new LogOperationResult(LogResultCode.ErrorUnspecified, ex.Message);

        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception during validate. Error: {0}", result.Message);
        return LogError(result, errorMessage);
      }
    }

    /// <summary>
    /// The caller's dictionary is filled by LogDatabase.GetSettings; it is not cleared here first.
    /// </summary>
    public LogOperationResult GetSettings(Dictionary<string, string> settings)
    {
      if (DatabaseType.Unsupported == _dbType)
      {
        return LogOperationResult.ErrorDatabaseNotSupported;
      }

      try
      {
        return GetQLogsSettings(settings);
      }
      catch (Exception ex)
      {
        LogOperationResult result = new LogOperationResult(LogResultCode.ErrorUnspecified, ex.Message);

        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception during retrieval of settings. Error: {0}", result.Message);
        return LogError(result, errorMessage);
      }
    }

    /// <summary>
    /// Writes one setting through the writer connection when configured, otherwise through
    /// QLOGS_SUPER.
    /// </summary>
    public LogOperationResult SetSetting(string setting, string value)
    {
      if (DatabaseType.Unsupported == _dbType)
      {
        return LogOperationResult.ErrorDatabaseNotSupported;
      }

      try
      {
        return SetQLogsSetting(setting, value);
      }
      catch (Exception ex)
      {
        LogOperationResult result = new LogOperationResult(LogResultCode.ErrorUnspecified, ex.Message);

        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Exception during retrieval of settings. Error: {0}", result.Message);
        return LogError(result, errorMessage);
      }
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Ensures the roles qlogs_users, qlogs_writer and qlogs_reader exist over the server
    /// connection, then sets passwords on the last two. Stops at the first failure; on success it
    /// returns the last step's result, which is Success.
    /// </summary>
    private LogOperationResult ConfigureRoles(string readerPassword, string writerPassword)
    {
      LogOperationResult result = null;

      LogDatabase logOperation = GetDatabaseInstance(DATABASE_INSTANCES.SUPER_SUPER);

      var roleNames = new List<string>() { "qlogs_users", "qlogs_writer", "qlogs_reader" };

      foreach (var roleName in roleNames)
      {
        // A role that is missing is created; any other failure of the existence test ends the loop
        // with that result.
        result = logOperation.RoleExists(roleName);

        if (result != LogOperationResult.Success)
        {
          if (LogOperationResult.ErrorRoleMissing == result)
          {
            result = logOperation.CreateRole(roleName);

            if (LogOperationResult.Success != result)
            {
              string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to create role {0}. Error: {1}", roleName, result.Message);
              return LogError(result, errorMessage);
            }
          }
          else
          {
            string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to test role {0} for existence. Error: {1}", roleName, result.Message);
            return LogError(result, errorMessage);
          }
        }

        // qlogs_users is only created, never given a password; qlogs_reader gets readerPassword
        // and qlogs_writer gets writerPassword.
        if ("qlogs_users" != roleName)
        {
          result = logOperation.ConfigureRole(roleName, "qlogs_reader" == roleName ? readerPassword : writerPassword);

          if (LogOperationResult.Success != result)
          {
            string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to configure role {0}. Error: {1}", roleName, result.Message);
            return LogError(result, errorMessage);
          }
        }
      }

      return result;
    }

    private LogOperationResult CreateDatabase()
    {
      LogDatabase logOperation = GetDatabaseInstance(DATABASE_INSTANCES.SUPER_SUPER);

      LogOperationResult result = logOperation.CreateDatabase();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "PostgreSQL database {0} already exists. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    /// <summary>
    /// Runs over the server connection after the roles exist.
    /// </summary>
    private LogOperationResult GrantOwnership()
    {
      LogDatabase logOperation = GetDatabaseInstance(DATABASE_INSTANCES.SUPER_SUPER);

      LogOperationResult result = logOperation.SetDatabaseOwnership();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to grant ownership for database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    private LogOperationResult CheckDatabaseExist()
    {
      // Prefers the server connection, then the writer connection, then QLOGS_SUPER. With the
      // default constructor this picks QLOGS_WRITER; with a given connection string it picks
      // SUPER_SUPER unless that string was empty.
      DATABASE_INSTANCES databaseInstance = (string.Empty != _connectionStrings[DATABASE_INSTANCES.SUPER_SUPER]) ? DATABASE_INSTANCES.SUPER_SUPER :
        (string.Empty != _connectionStrings[DATABASE_INSTANCES.QLOGS_WRITER]) ? DATABASE_INSTANCES.QLOGS_WRITER : DATABASE_INSTANCES.QLOGS_SUPER;

      LogDatabase logOperation = GetDatabaseInstance(databaseInstance);

      LogOperationResult result = logOperation.DatabaseExists();

      // A missing database is logged here too, even though Setup goes on to create it.
      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Database {0} does not exist. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    private LogOperationResult DropDatabase()
    {
      LogDatabase logOperation = GetDatabaseInstance(DATABASE_INSTANCES.SUPER_SUPER);

      // Open connections are closed before the drop, since PostgreSQL will not drop a database
      // that other sessions are using. A failure here stops before the drop is tried.
      LogOperationResult result = logOperation.CloseConnections();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to close all connections to database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      result = logOperation.DropDatabase();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to drop database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    private LogOperationResult RenameDatabase()
    {
      LogDatabase logOperation = GetDatabaseInstance(DATABASE_INSTANCES.SUPER_SUPER);

      // Open connections are closed first for the same reason as in DropDatabase.
      LogOperationResult result = logOperation.CloseConnections();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to close all connections to database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      result = logOperation.RenameDatabase();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to rename database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    private LogOperationResult CreateSchema()
    {
      // Always uses the writer connection, unlike the settings helpers, which fall back to
      // QLOGS_SUPER.
      LogDatabase logOperation = GetDatabaseInstance(DATABASE_INSTANCES.QLOGS_WRITER);

      LogOperationResult result = logOperation.CreateSchema();

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to create schema for database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    /// <summary>
    /// Reads the settings table and accepts the database only when it holds a "version" entry that
    /// parses as a float within the supported range. Returns Success, ErrorSchemaMissing,
    /// ErrorSettingMissing, ErrorVersionInvalid or a read failure.
    /// </summary>
    private LogOperationResult CheckSchemaValid()
    {
      var settings = new Dictionary<string, string>();

      LogOperationResult result = GetQLogsSettings(settings);

      if (result != LogOperationResult.Success)
      {
        // ErrorSchemaMissing is passed up without a second message, because Setup and Initialize
        // treat it as a case to repair. GetQLogsSettings has already logged it.
        if (result == LogOperationResult.ErrorSchemaMissing)
        {
          return result;
        }

        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to retrieve setting '{0}' from database {1}. Error: {2}", "version", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      if (!settings.ContainsKey("version"))
      {
        result = new LogOperationResult(LogResultCode.ErrorSettingMissing, String.Format(CultureInfo.InvariantCulture, "Setting '{0}' not found in the database {1}.", "version", "QLogs"));
        return LogError(result, result.Message);
      }

      var currentSchemaVersion = settings["version"];

      // Both bounds are "0.1", so only a version equal to 0.1 passes the range checks below.
      var minSupportedVersion = "0.1";
      var maxSupportedVersion = "0.1";

      float currentVersion;

      // Parsing uses the invariant culture, so "0.1" parses the same under any machine locale;
      // text such as "abc" gives ErrorVersionInvalid without logging.
      if (!float.TryParse(currentSchemaVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out currentVersion))
      {
        return new LogOperationResult(LogResultCode.ErrorVersionInvalid,
          String.Format(CultureInfo.InvariantCulture, "Schema version {0} found but it is invalid!", currentSchemaVersion));
      }

      float minVersion;

      if (!float.TryParse(minSupportedVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out minVersion))
      {
        return new LogOperationResult(LogResultCode.ErrorVersionInvalid,
          String.Format(CultureInfo.InvariantCulture, "Min schema version {0} found but is invalid!", minSupportedVersion));
      }

      float maxVersion;

      if (!float.TryParse(maxSupportedVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out maxVersion))
      {
        return new LogOperationResult(LogResultCode.ErrorVersionInvalid,
          String.Format(CultureInfo.InvariantCulture, "Max schema version {0} is found but is invalid!", maxSupportedVersion));
      }

      // The > 0 test means a version that parses to 0 or below skips both range checks and ends in
      // Success. Example: "0.1" passes, "0.05" is below min, "0.2" is above max, and the last two
      // give ErrorVersionInvalid.
      if (currentVersion > 0 && currentVersion < minVersion)
      {
        return new LogOperationResult(LogResultCode.ErrorVersionInvalid,
          String.Format(CultureInfo.InvariantCulture, "Schema version {0} found but smaller than the min supported version!", currentSchemaVersion));
      }

      if (currentVersion > 0 && currentVersion > maxVersion)
      {
        return new LogOperationResult(LogResultCode.ErrorVersionInvalid,
          String.Format(CultureInfo.InvariantCulture, "Schema version {0} found but larger than the max supported version!", currentSchemaVersion));
      }

      return LogOperationResult.Success;
    }

    private LogOperationResult GetQLogsSettings(Dictionary<string, string> settings)
    {
      // The writer connection is preferred; QLOGS_SUPER is used only when no writer string was
      // configured.
      DATABASE_INSTANCES databaseInstance = (string.Empty != _connectionStrings[DATABASE_INSTANCES.QLOGS_WRITER]) ? DATABASE_INSTANCES.QLOGS_WRITER : DATABASE_INSTANCES.QLOGS_SUPER;

      LogDatabase logOperation = GetDatabaseInstance(databaseInstance);

      LogOperationResult result = logOperation.GetSettings(settings);

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to retrieve settings from database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    private LogOperationResult SetQLogsSetting(string setting, string value)
    {
      DATABASE_INSTANCES databaseInstance = (string.Empty != _connectionStrings[DATABASE_INSTANCES.QLOGS_WRITER]) ? DATABASE_INSTANCES.QLOGS_WRITER : DATABASE_INSTANCES.QLOGS_SUPER;

      LogDatabase logOperation = GetDatabaseInstance(databaseInstance);

      LogOperationResult result = logOperation.SetSetting(setting, value);

      if (result != LogOperationResult.Success)
      {
        string errorMessage = String.Format(CultureInfo.InvariantCulture, "Failed to set setting in database {0}. Error: {1}", "QLogs", result.Message);
        return LogError(result, errorMessage);
      }

      return result;
    }

    /// <summary>
    /// Logs one message per failure and always returns the same result object, so callers can write
    /// return LogError(...). A connection failure replaces customMsg with a fixed connection
    /// message.
    /// </summary>
    private LogOperationResult LogError(LogOperationResult result, string customMsg)
    {
      // The & operator is true when the result's code bits all lie within ErrorConnection's bit
      // 2048. A plain ErrorConnection matches, but a merged code such as 6144 (2048 | 4096) does
      // not, and it gets customMsg instead.
      if (result & LogOperationResult.ErrorConnection)
      {
        ErrorLogging.LogError(String.Format(CultureInfo.InvariantCulture, "Error connecting to Garvovex Sense Logging Database Service: {0}", result.Message));
        return result;
      }

      ErrorLogging.LogError(customMsg);
      return result;
    }

    private LogDatabase GetDatabaseInstance(DATABASE_INSTANCES dbInstance)
    {
      // Built on first use from the connection string fixed by the constructor; later calls for
      // the same key reuse the same LogDatabase.
      if (!_databaseInstances.ContainsKey(dbInstance))
      {
        _databaseInstances[dbInstance] = new LogDatabase(_connectionStrings[dbInstance]);
      }

      return _databaseInstances[dbInstance];
    }

    #endregion
  }
}
