/*
 * Node kinds with short aliases. RimNodeTypeEnumCommandMapper produces every kind except Unknown,
 * which is the zero default.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum RimNodeTypeEnum
    {
        Unknown,
        CompleteNode,
        SchedulerNode,
        EngineNode,
        ProxyNode,
        ProxyAndEngineNode,
        Complete = CompleteNode,
        Scheduler = SchedulerNode,
        Engine = EngineNode,
        Proxy = ProxyNode,
        ProxyAndEngine = ProxyAndEngineNode
    }
}
