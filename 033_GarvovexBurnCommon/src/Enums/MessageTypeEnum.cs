/*
 * Message severities. Success is 5, after Failure, and Valid and the other aliases reuse existing
 * values.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum MessageTypeEnum
    {
        Unknown = 0,
        Information = 1,
        Warning = 2,
        Error = 3,
        Failure = 4,
        Undefined = Unknown,
        Info = Information,
        SoftError = Warning,
        Success = 5,
        Valid = Success
    }
}
