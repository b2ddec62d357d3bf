/*
 * Declares version checks that return an error configuration describing a block for shared or
 * synchronous persistence versions.
 */
using Garvovex.Burn.Common.Entities;
using System;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    using Garvovex.Burn.Common.Config;

    public interface ISenseVersionBlocker
    {
        ErrorConfiguration BlockIfSharedPersistenceSpecificVersion(Version version);
        ErrorConfiguration BlockIfSynchronousPersistenceSpecificVersionOrRimNode(Version version, bool isCentral);
    }
}
