namespace Garvovex.Burn.Common.Interfaces.Configs
{
    /// <summary>
    /// Any flow configuration.
    /// </summary>
    public interface IConfig
    {
    }
}
