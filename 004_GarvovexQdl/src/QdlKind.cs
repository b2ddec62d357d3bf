/*
 * Values for QdlMember.Kind; Hidden makes the member's Hidden property true.
 */
namespace Garvovex.Qdl
{
    public enum QdlKind
    {
        TBD = 0,
        Hidden,
        Group,
        State,
        Data,
        Style
    }
}
