/*
 * Adds button settings to the product settings; ViewDisplayerArgs requires its configuration to be
 * this type.
 */
namespace Garvovex.Burn.Common.Config
{
    public interface IUiConfig : IProductConfig
    {
        ButtonConfig ButtonConfig { get; set; }
    }
}
