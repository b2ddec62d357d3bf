/*
 * Carries the outcome of a log database operation as a flag-style result code plus an optional
 * list of messages. Results compare equal by code alone, so a result built with a message matches
 * the shared static instance of the same code under ==, != and Equals. Codes can be merged with |,
 * which also joins the messages, and tested with &, which checks that one code's bits lie within
 * another's. Message renders the list as a JSON array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace SelneTro.Logging.Database
{
  public class LogOperationResult
  {
    private readonly long _resultCode;
    /// <summary>
    /// Null when there is nothing to report: Success never keeps a message, and null or empty texts
    /// are not stored.
    /// </summary>
    private readonly List<string> _messages;

    /// <summary>
    /// Shared instances without messages, used as comparison targets; because == compares codes,
    /// any result with the same code equals them.
    /// </summary>
    public static readonly LogOperationResult Success = new LogOperationResult(LogResultCode.Success);
    public static readonly LogOperationResult ErrorConnection = new LogOperationResult(LogResultCode.ErrorConnection);
    public static readonly LogOperationResult ErrorDatabaseMissing = new LogOperationResult(LogResultCode.ErrorDatabaseMissing);
    public static readonly LogOperationResult ErrorSchemaMissing = new LogOperationResult(LogResultCode.ErrorSchemaMissing);
    public static readonly LogOperationResult ErrorRoleMissing = new LogOperationResult(LogResultCode.ErrorRoleMissing);
    public static readonly LogOperationResult ErrorDatabaseScriptMissing = new LogOperationResult(LogResultCode.ErrorDatabaseScriptMissing);
    public static readonly LogOperationResult ErrorSettingMissing = new LogOperationResult(LogResultCode.ErrorSettingMissing);
    public static readonly LogOperationResult ErrorVersionMissing = new LogOperationResult(LogResultCode.ErrorVersionMissing);
    public static readonly LogOperationResult ErrorVersionInvalid = new LogOperationResult(LogResultCode.ErrorVersionInvalid);
    public static readonly LogOperationResult ErrorTransactionFailed = new LogOperationResult(LogResultCode.ErrorTransactionFailed);
    public static readonly LogOperationResult ErrorUnspecified = new LogOperationResult(LogResultCode.ErrorUnspecified);
    public static readonly LogOperationResult ErrorDatabaseNotSupported = new LogOperationResult(LogResultCode.ErrorDatabaseNotSupported);
    public static readonly LogOperationResult ErrorArchiveAgeInDaysMissing = new LogOperationResult(LogResultCode.ErrorArchiveAgeInDaysMissing);
    public static readonly LogOperationResult ErrorPurgeAgeInDaysMissing = new LogOperationResult(LogResultCode.ErrorPurgeAgeInDaysMissing);

    /// <summary>
    /// Copies the code and builds a new list from the source's messages, so adding to one list does
    /// not change the other.
    /// </summary>
    public LogOperationResult(LogOperationResult src)
    {
      _resultCode = (int)src.ResultCode;
      _messages = src._messages != null ? new List<string>(src._messages) : null;
    }

    public LogOperationResult(LogResultCode resultCode)
    {
      _resultCode = (int)resultCode;
    }

    private LogOperationResult(long resultCode)
    {
      _resultCode = resultCode;
    }

    /// <summary>
    /// The message is kept only for a failure code and non-empty text. new
    /// LogOperationResult(LogResultCode.Success, "done") has an empty Message.
    /// </summary>
    public LogOperationResult(LogResultCode resultCode, string message)
    {
      _resultCode = (int)resultCode;

      if (resultCode != LogResultCode.Success && message != null && message != String.Empty)
      {
        _messages = new List<string>() { message };
      }
    }

    /// <summary>
    /// Used by operator |. A null sequence or a Success code leaves the result without messages.
    /// </summary>
    private LogOperationResult(LogResultCode resultCode, IEnumerable<string> messages)
    {
      _resultCode = (int)resultCode;

      if (resultCode != LogResultCode.Success && messages != null)
      {
        _messages = new List<string>(messages);
      }
    }

    public LogOperationResult()
    {
      _resultCode = (int) LogResultCode.Success;
    }

    public LogResultCode ResultCode => (LogResultCode)_resultCode;

    /// <summary>
    /// The messages "a" and "b" come out as the JSON text ["a","b"]; no messages give an empty
    /// string.
    /// </summary>
    public string Message
    {
      get
      {
        if (_messages != null && _messages.Count > 0)
        {
          return JsonConvert.SerializeObject(_messages);
        }

        return string.Empty;
      }
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      LogOperationResult p = obj as LogOperationResult;

      if ((object)p == null)
      {
        return false;
      }

      // Messages are ignored, so two results with different texts but the same code are equal.
      return ResultCode == p.ResultCode;
    }

    public bool Equals(LogOperationResult p)
    {
      if ((object)p == null)
      {
        return false;
      }

      return ResultCode == p.ResultCode;
    }

    public override int GetHashCode()
    {
      // The hash uses only the result code, matching Equals, which ignores messages.
      return ResultCode.GetHashCode();
    }

    /// <summary>
    /// Two nulls are equal through ReferenceEquals; a single null is unequal to anything.
    /// </summary>
    public static bool operator ==(LogOperationResult a, LogOperationResult b)
    {
      if (ReferenceEquals(a, b))
      {
        return true;
      }

      if ((object)a == null || (object)b == null)
      {
        return false;
      }

      return a.ResultCode == b.ResultCode;
    }

    public static bool operator !=(LogOperationResult a, LogOperationResult b)
    {
      // These comparisons cast to object, so they compare references and do not call the
      // overloaded operators.
      if ((object)a == null)
      {
        return (object)b != null;
      }

      if ((object)b == null)
      {
        return true;
      }

      if (ReferenceEquals(a, b))
      {
        return false;
      }

      return a.ResultCode != b.ResultCode;
    }

    /// <summary>
    /// True when every bit of x's code is also set in y's code. For example, 2048 &amp; 2048 is
    /// true; x = 6144 against y = 2048 gives 2048, not 6144, so it is false, and swapping the two
    /// makes it true. A null on either side gives false.
    /// </summary>
    public static bool operator &(LogOperationResult x, LogOperationResult y)
    {
      if (x != null && y != null)
      {
        return ((long)x.ResultCode & (long)y.ResultCode) == (long)x.ResultCode;
      }

      return false;
    }

    /// <summary>
    /// Returns a new result whose code is the bitwise union, for example 2048 | 4096 = 6144. It
    /// carries x's messages followed by y's, or only the side that has any. When one side is null,
    /// the other is returned as the same object, not a copy.
    /// </summary>
    public static LogOperationResult operator |(LogOperationResult x, LogOperationResult y)
    {
      if (x != null && y != null)
      {
        if (x._messages != null && x._messages.Count > 0 && y._messages != null && y._messages.Count > 0)
        {
          return new LogOperationResult(x.ResultCode | y.ResultCode, x._messages.Concat(y._messages));
        }

        if (x._messages != null && x._messages.Count > 0)
        {
          return new LogOperationResult(x.ResultCode | y.ResultCode, x._messages);
        }

        return new LogOperationResult(x.ResultCode | y.ResultCode, y._messages);
      }

      if (x != null)
      {
        return x;
      }

      return y;
    }
  }
}
