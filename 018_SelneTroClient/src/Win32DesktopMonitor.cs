using System.Management;

namespace SelneTro.Client
{
    /// <summary>
    /// Plain holder with no logic; fields default to 0 until assigned.
    /// </summary>
    internal class Win32DesktopMonitor
    {
        internal uint ScreenHeight;
        internal uint ScreenWidth;
    }
}
