namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Unknown is 0 and is never produced by RimNodeTypeEnumCommandMapper.
    /// </summary>
    public enum RimNodeTypeEnum
    {
        Unknown,
        CompleteNode,
        SchedulerNode,
        EngineNode,
        ProxyNode,
        ProxyAndEngineNode
    }
}
