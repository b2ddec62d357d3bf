/*
 * Lists result codes as single bits, so LogOperationResult can merge them with | and test them
 * with &, alongside enums for message kinds and operation kinds.
 */
namespace SelneTro.Logging.Database
{
  public enum LogResultCode
  {
    /// <summary>
    /// Success is the bit 1 rather than 0, so merging it with a failure sets an extra bit: 1 | 512
    /// gives 513.
    /// </summary>
    Success                        = 1,
    ErrorDatabaseExists            = 2,
    ErrorDatabaseMissing           = 4,
    ErrorSettingMissing            = 8,
    ErrorSchemaMissing             = 16,
    ErrorSchemaInvalid             = 32,
    ErrorRoleMissing               = 64,
    ErrorDatabaseScriptMissing     = 128,
    ErrorVersionMissing            = 256,
    ErrorVersionInvalid            = 512,
    ErrorTransactionFailed         = 1024, // Our Transaction failed to commit changes to the database
    ErrorConnection                = 2048,
    ErrorUnspecified               = 4096,
    ErrorDatabaseNotSupported      = 8192,
    ErrorArchiveAgeInDaysMissing   = 16384,
    ErrorPurgeAgeInDaysMissing     = 32768
  }

  public enum LogMessageType
  {
    Error,
    Warning,
    Info,
    None
  }

  public enum OperationType
  {
    CreateDatabase,
    CheckDatabaseExist,
    DropDatabase,
    CreateSchema,
    CheckSchemaExist,
    GetSchemaVersion,
    GetSchemaInfo
  }
}
