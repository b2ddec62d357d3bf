/*
 * Lowest PowerShell major version, held as an int.
 */
namespace Garvovex.Burn.Common.Sense.Constants
{
    public class PrereqVersionConstants
    {
        public const int POWERSHELL_MIN_VERSION = 4;
    }
}
