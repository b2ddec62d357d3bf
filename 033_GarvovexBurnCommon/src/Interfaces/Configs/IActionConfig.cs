namespace Garvovex.Burn.Common.Interfaces.Configs
{
    /// <summary>
    /// Configuration of an action flow (init, apply).
    /// </summary>
    public interface IActionConfig
    {
    }
}
