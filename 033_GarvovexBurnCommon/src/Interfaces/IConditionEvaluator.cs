/*
 * Evaluates a condition expression, given as text, to true or false.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IConditionEvaluator
    {
        bool EvaluateCondition(string condition);
    }
}
