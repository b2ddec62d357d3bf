/*
 * Location of the Windows Installer DisableMSI policy value, with separate default values for
 * server and client installs.
 */
namespace Garvovex.Burn.Common.Constants
{
    public static class PolicyConstants
    {
        public const int DEFAULT_SERVER_KEY_VALUE = 1;
        public const int DEFAULT_CLIENT_KEY_VALUE = 0;
        public const string POLICY_REGISTRY_VALUE_NAME = "DisableMSI";
        public const string POLICY_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Policies\Microsoft\Windows\Installer";
    }
}
