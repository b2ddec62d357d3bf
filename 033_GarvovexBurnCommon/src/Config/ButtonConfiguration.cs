namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// The button layout under the name the older view configurations use.
    /// </summary>
    public class ButtonConfiguration : ButtonConfig
    {
    }
}
