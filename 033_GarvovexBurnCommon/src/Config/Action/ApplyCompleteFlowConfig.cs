/*
 * An empty configuration type that has no members and holds no data.
 */
namespace Garvovex.Burn.Common.Config.Action
{
    public class ApplyCompleteFlowConfig
    {
    }
}
