/*
 * Lists the shortcut action kinds as one enum with explicit values from 0 to 42.
 */
namespace Garvovex.Engine
{
  /// <summary>
  /// Values run without gaps, so each number from 0 to 42 maps to exactly one member, and the
  /// default of 0 is TYPE_INFO.
  /// </summary>
  public enum ShortcutType
  {
    TYPE_INFO = 0,
    TYPE_SQL = 1,
    TYPE_LOCK_ALL = 2,
    TYPE_UNLOCK_ALL = 3,
    TYPE_CLEAR_ALL = 4,
    TYPE_CLEAR_ALL_INCL_LOCKED = 5,
    TYPE_BACK = 6,
    TYPE_FORWARD = 7,
    TYPE_FILE_CLOSE = 8,
    TYPE_NEXT_TAB = 9,
    TYPE_PREV_TAB = 10,
    TYPE_EXPORT = 11,
    TYPE_LAUNCH = 12,
    TYPE_MACRO = 13,
    TYPE_RECALL_BOOKMARK = 14,
    TYPE_REPLACE_BOOKMARK = 15,
    TYPE_CREATE_BOOKMARK = 16,
    TYPE_PRINT_REPORT = 17,
    TYPE_ACTIVATE_SHEET = 18,
    TYPE_PRINT_SHEET = 19,
    TYPE_PRINT_OBJECT = 20,
    TYPE_RESTORE_OBJECT = 21,
    TYPE_MINIMIZE_OBJECT = 22,
    TYPE_MAXIMIZE_OBJECT = 23,
    TYPE_ACTIVATE_OBJECT = 24,
    TYPE_SELECT_EXCLUDED = 25,
    TYPE_CLEAR_OTHER_FIELDS = 26,
    TYPE_SELECT_POSSIBLE = 27,
    TYPE_LOCK = 28,
    TYPE_UNLOCK = 29,
    TYPE_PARETO_SELECT = 30,
    TYPE_SET_VALUE = 31,
    TYPE_FIELD_SELECT = 32,
    TYPE_FIELD_TOGGLESELECT = 33,
    TYPE_OPEN_URL = 34,
    TYPE_DOCUMENT_CHAIN = 35,
    TYPE_CLEAR_FIELD = 36,
    TYPE_RELOAD = 37,
    TYPE_SET_STATE = 38,
    TYPE_TRANSFER_STATE = 39,
    TYPE_SWAP_STATE = 40,
    TYPE_DYNAMIC_UPDATE = 41,
    /// <summary>
    /// TYPE_EOV holds the highest value, 42, one past TYPE_DYNAMIC_UPDATE.
    /// </summary>
    TYPE_EOV = 42,
  }
}
