namespace Garvovex.Burn.Common.Interfaces.Configs
{
    /// <summary>
    /// Configuration at the root of a navigation flow.
    /// </summary>
    public interface IRootConfig
    {
    }
}
