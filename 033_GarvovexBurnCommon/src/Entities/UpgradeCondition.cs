/*
 * One upgrade rule: its type, whether it is enabled, the version it concerns and an
 * unsupported-patch flag.
 */
using System;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    public class UpgradeCondition
    {
        public UpgradeConditionEnum UpgradeConditionType;
        public bool Enabled;
        public Version Version;
        public bool IsUnsupportedPatch;
    }
}
