using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// The choices an earlier run kept in isolated storage.
    /// </summary>
    public class PersistedConfigurationEntity : IsolatedConfiguration
    {
    }
}
