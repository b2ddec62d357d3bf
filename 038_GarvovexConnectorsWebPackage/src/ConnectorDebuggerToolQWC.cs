/*
 * Holds debugging hooks with empty bodies; each carries Conditional("DEBUG"), so calls to them are
 * left out unless DEBUG is defined, and even then they do nothing.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;

/// <summary>
/// Every member is static, so callers use the class without an instance.
/// </summary>
public class ConnectorDebuggerToolQWC
{
    [Conditional("DEBUG")]
    public static void SetToLogDebugWrites(string machineNameMatch)
    {
    }

    [Conditional("DEBUG")]
    public static void SetIsTestContext()
    {
    }

    [Conditional("DEBUG")]
    public static void BreakBAM(string breakpointName = null)
    {
    }

    [Conditional("DEBUG")]
    public static void LogBAM(string msg)
    {
    }

    [Conditional("DEBUG")]
    public static void Log(string machineNameMatch, string msg)
    {
    }

    [Conditional("DEBUG")]

    public static void Break(string machineNameMatch = null, string breakPointName = null)
    {
    }
}
