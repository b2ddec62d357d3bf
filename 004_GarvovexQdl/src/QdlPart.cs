/*
 * Values for QdlMember.Part; members not assigned a part read TBD.
 */
namespace Garvovex.Qdl
{
    public enum QdlPart
    {
        TBD = 0,
        Foreground,
        Background,
        Scroll,
        Border
    }
}
