/*
 * MSI property names for the desktop install, kept as string constants; the first four also appear
 * in the BurnProperty attributes of DesktopMsiProperties.
 */
namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class DesktopMsiPropertyConstants
    {
        public const string STORAGE_PATH = "STORAGEPATH";
        public const string CUSTOM_PATH = "CUSTOMPATH";
        public const string INSTALL_DASHBOARD_BUNDLE = "DASHBOARD";
        public const string INSTALL_VISUALIZATION_BUNDLE = "VISUALIZATION";
        public const string ACCEPT_EULA = "ACCEPTEULA";
    }
}
