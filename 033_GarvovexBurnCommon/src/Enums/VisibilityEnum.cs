/*
 * Visibility states 0 to 10. The four base values come first, Collapsed has no alias, and
 * AlwaysVisible through Close follow from 4.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum VisibilityEnum
    {
        Visible,
        Hidden,
        Disabled,
        Collapsed,
        Show = Visible,
        VISIBLE = Visible,
        Hide = Hidden,
        DISABLED = Disabled,
        AlwaysVisible = 4,
        Enabled = 5,
        EnabledButNotVisible = 6,
        Configurable = 7,
        Active = 8,
        Inactive = 9,
        Close = 10
    }
}
