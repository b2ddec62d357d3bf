/*
 * Maps a switch value to a RimNodeTypeEnum member, ignoring letter case. Only five words are
 * accepted, and Unknown is never returned.
 */
using System;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.CommandLine.Mappers
{
    public class RimNodeTypeEnumCommandMapper : ICommandMapper
    {
        public object Map(string value)
        {

            if (value.Equals("complete", StringComparison.InvariantCultureIgnoreCase))
            {
                return RimNodeTypeEnum.CompleteNode;
            }
            if (value.Equals("proxy", StringComparison.InvariantCultureIgnoreCase))
            {
                return RimNodeTypeEnum.ProxyNode;
            }
            if (value.Equals("engine", StringComparison.InvariantCultureIgnoreCase))
            {
                return RimNodeTypeEnum.EngineNode;
            }

            // The combined node takes the one-word form, so "proxyengine" maps to
            // ProxyAndEngineNode and "proxy engine" is rejected.
            if (value.Equals("proxyengine", StringComparison.InvariantCultureIgnoreCase))
            {
                return RimNodeTypeEnum.ProxyAndEngineNode;
            }

            if (value.Equals("scheduler", StringComparison.InvariantCultureIgnoreCase))
            {
                return RimNodeTypeEnum.SchedulerNode;
            }

            // Any other text throws ArgumentOutOfRangeException carrying the rejected value. A
            // null value fails earlier, with a NullReferenceException on the first Equals call.
            throw new ArgumentOutOfRangeException("value", value, string.Format("RimNodeTypeEnumCommandMapper cannot convert the given command line parameter {0}, since its argument, {1} cannot be mapped to a vaild rim node type.", "-rimnodetype", value));

        }
    }
}
