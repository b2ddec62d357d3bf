/*
 * Marks a struct as a master (None) or a Def/Val variant.
 */
namespace Garvovex.Qdl
{
    public enum QdlRole
    {
        None = 0,
        Def  = 1,
        Val  = 2
    }
}
