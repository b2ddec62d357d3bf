/*
 * Maps installer properties to typed values through BurnProperty attributes: the install folder
 * and fail text as strings, and the desktop-shortcut and skip-start-services flags as booleans.
 */
using Garvovex.Burn.Common.Attributes;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class CommonMsiProperties : ICommonProperties
    {
        [BurnProperty("INSTALLDIR", BurnPropertyType.StringProperty)]
        public string Installdir { get; set; }

        [BurnProperty("FAIL", BurnPropertyType.StringProperty)]
        public string Fail { get; set; }

        [BurnProperty("DESKTOPSHORTCUT", BurnPropertyType.BoolProperty)]
        public bool DesktopShortcuts { get; set; }

        [BurnProperty("SKIPSTARTSERVICES", BurnPropertyType.BoolProperty)]
        public bool SkipStartServices { get; set; }

        /// <summary>
        /// Carries no BurnProperty attribute, unlike the other properties.
        /// </summary>
        public string BurnUiLevel { get; set; }
    }
}
