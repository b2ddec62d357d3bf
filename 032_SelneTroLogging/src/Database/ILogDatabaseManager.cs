/*
 * Declares how the log database is set up, initialized, validated, and how its settings are read
 * or changed, each call reporting a LogOperationResult.
 */
using System.Collections.Generic;

namespace SelneTro.Logging.Database
{
  public interface ILogDatabaseManager
  {
    LogOperationResult Setup(string writerPassword, string readerPassword, bool force = false);

    LogOperationResult Initialize();

    LogOperationResult Validate();

    LogOperationResult GetSettings(Dictionary<string, string> settings);

    LogOperationResult SetSetting(string setting, string value);
  }
}
