/*
 * Maps Sense installer settings to Burn properties: each BurnProperty attribute names the property
 * and gives its type, which is STRING, BOOLEAN or ENCRYPTED. The class adds the service user, the
 * password, the node role, the host name and the uninstall-cleanup flag to the common MSI
 * properties. Both constructors end in the same defaults.
 */
using System;
using System.Security;

using Garvovex.Burn.Common.Attributes;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.Config
{
    [Serializable]
    public class SenseMsiProperties : CommonMsiProperties, IServiceUserProperties, INodeRoleProperties
    {
        [BurnProperty("SERVICEUSER", BurnPropertyType.STRING)]
        public string ServiceUser { get; set; }

        // for upgrade rollback, need to be securestring
        [BurnProperty("USERPASSWORD", BurnPropertyType.ENCRYPTED)]
        public SecureString UserPassword { get; set; }

        /// <summary>
        /// Bound to CENTRALREPOSITORY, which ServerCommandLineArguments sets to "0" for a sync
        /// node.
        /// </summary>
        [BurnProperty("CENTRALREPOSITORY", BurnPropertyType.BOOLEAN)]
        public bool FirstNode { get; set; }

        [BurnProperty("HOSTNAME", BurnPropertyType.STRING)]
        public string HostName { get; set; }

        [BurnProperty("UNINSTALLCLEANUP", BurnPropertyType.BOOLEAN)]
        public bool UninstallCleanup { get; set; }

        /// <summary>
        /// Passes an empty install directory to the other constructor so the same defaults apply.
        /// </summary>
        public SenseMsiProperties() : this(string.Empty)
        {
        }

        public SenseMsiProperties(string installdir)
        {
            // A new instance is a first node with desktop shortcuts unless these are changed
            // later.
            FirstNode = true;
            DesktopShortcuts = true;
            Installdir = installdir;
        }
    }

}
