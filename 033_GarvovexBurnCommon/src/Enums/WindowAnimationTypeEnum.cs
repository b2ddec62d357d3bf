/*
 * Default equals Full, which is 1, so the zero value of an unset field is None, not Default.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum WindowAnimationTypeEnum
    {
        None,
        Full,
        SingleButtonWelcome,
        Progress,
        Minimum,
        Default = Full,
        FullSize = Full,
        FadeInFadeOut = 5,
        Init = 6
    }
}
