namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Visible is 0, so an unset value means visible; Disabled has no WPF Visibility counterpart.
    /// </summary>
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
        AlwaysVisible,
        Enabled,
        EnabledButNotVisible,
        Configurable,
        Active,
        Inactive,
        Close
    }
}
