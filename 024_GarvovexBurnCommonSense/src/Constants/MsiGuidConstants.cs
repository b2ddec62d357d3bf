/*
 * Holds a single MSI GUID constant as a braced string.
 */
namespace Garvovex.Burn.Common.Sense.Constants
{
    public class MsiGuidConstants
    {
        public const string REPOSITORY_UPGRADE_GUID = "{800C8F7D-AEFE-4066-A5C5-5FA0FA64FC59}";
    }
}
