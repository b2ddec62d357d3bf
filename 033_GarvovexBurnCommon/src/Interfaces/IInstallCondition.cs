/*
 * A condition that evaluates to a bool and carries a settable message for display.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IInstallCondition
    {
        string DisplayMessage { get; set; }
        bool Evaluate();
    }
}
