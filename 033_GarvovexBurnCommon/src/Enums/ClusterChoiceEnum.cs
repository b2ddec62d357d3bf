/*
 * Two-way choice between creating a cluster and joining a cluster.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ClusterChoiceEnum
    {
        CreateCluster,
        JoinCluster
    }
}
