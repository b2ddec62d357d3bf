/*
 * Carries one settable flag marking whether this is the first node.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface INodeRoleProperties
    {
        bool FirstNode { get; set; }
    }
}
