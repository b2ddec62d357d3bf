/*
 * Values for QdlMember.Category; a member never assigned one reads TBD.
 */
namespace Garvovex.Qdl
{
    public enum QdlCategory
    {
        TBD = 0,
        Color,
        Alignment
    }
}
