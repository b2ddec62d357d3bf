namespace Garvovex.Engine
{
  /// <summary>
  ///  Defines in which levels of set analysis the alert triggers.
  /// </summary>
  public enum AlertTriggerLevel
  {
    /// <summary>
    ///  Always trigger.
    /// </summary>
    ALWAYS_LEVEL,
    /// <summary>
    ///  Only trigger if selections are changed.
    /// </summary>
    MSG_CHANGED_LEVEL,
    /// <summary>
    ///  Only trigger once per bookmark.
    /// </summary>
    STATE_CHANGED_LEVEL,
  };
}
